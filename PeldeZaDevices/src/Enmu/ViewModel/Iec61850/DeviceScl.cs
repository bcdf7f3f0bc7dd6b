using System.IO;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// An SCL (CID) description of the device, written from its view model.
    /// </summary>
    internal abstract class DeviceScl
    {
        protected readonly EnmuViewModel _cfg;
        protected readonly string _toolID;

        protected DeviceScl(EnmuViewModel cfg, string toolID)
        {
            _cfg = cfg;
            _toolID = toolID;
        }

        protected abstract void Import(TextReader reader);

        protected abstract ValidationResult Validate();

        protected abstract void Export(TextWriter writer);

        /// <summary>
        /// Writes the CID of the device (SCL edition 2003) to writer; toolID names the program.
        /// </summary>
        public static void Export(TextWriter writer, EnmuViewModel cfg, string toolID)
        {
            new DeviceScl2003(cfg, toolID).Export(writer);
        }
    }
}
