/*
 * Version 3 report, which reuses the version 2 report unchanged.
 */
namespace PeldeZa.Devices.Bkv.Report
{
    class BkvV3Report : BkvV2Report
    {

    }
}
