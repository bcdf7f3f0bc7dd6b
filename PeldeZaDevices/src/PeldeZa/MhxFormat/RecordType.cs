/*
 * Lists the S0 to S9 record types, each valued by its digit and stored in one byte.
 */
namespace PeldeZa.MhxFormat
{
    public enum RecordType : byte
    {
        S0 = 0x00,
        S1 = 0x01,
        S2 = 0x02,
        S3 = 0x03,
        S4 = 0x04,
        S5 = 0x05,
        S6 = 0x06,
        S7 = 0x07,
        S8 = 0x08,
        S9 = 0x09
    }
}
