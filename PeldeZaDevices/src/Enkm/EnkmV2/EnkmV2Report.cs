/*
 * These are report classes with no members of their own. V03 derives from V02, V02 derives from
 * the base report, and the base report derives from DeviceReport.
 */
using PeldeZa.Devices.Common;

namespace PeldeZa.Devices.Enkm.EnkmV2
{
    public class EnkmV2Report : DeviceReport
    {
        public EnkmV2Report()
        {
        }
    }

    public class EnkmV2V03Report : EnkmV2V02Report
    {
        public EnkmV2V03Report()
        {
        }
    }

    public class EnkmV2V02Report : EnkmV2Report
    {
        public EnkmV2V02Report()
        {
        }
    }
}
