/*
 * Adds nothing to BkvV1Initializer; all its behavior is inherited unchanged.
 */
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Bkv.Initializer
{
    public class BkvV2Initializer : BkvV1Initializer
    {
    }
}
