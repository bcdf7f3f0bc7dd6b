/*
 * Kinds of ACSE APDU: associate, release and abort requests or responses.
 */
namespace Connection.Protocols.OSI.ACSE {
    public enum ApduAcseType {
        /// <summary>
        /// aarq through abrt use values 0 to 4, and unknown takes the next value, 5.
        /// </summary>
        aarq = 0,
        aare = 1,
        rlrq = 2,
        rlre = 3,
        abrt = 4,
        unknown = 5,
    }
}
