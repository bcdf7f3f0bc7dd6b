using System.IO;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// An SCL (CID) description of the device written from its view model; the editions of the
    /// SCL schema (2003, 2007) derive from it.
    /// </summary>
    public abstract class DeviceScl
    {
        protected readonly Encs3mEXViewModel _cfg;
        protected readonly string _toolID;

        protected DeviceScl(Encs3mEXViewModel cfg, string toolID)
        {
            _cfg = cfg;
            _toolID = toolID;
        }

        protected abstract void Import(TextReader reader);

        protected abstract ValidationResult Validate();

        protected abstract void Export(TextWriter writer);

        /// <summary>
        /// Writes the CID of the device to writer when the settings pass the edition's checks;
        /// returns the result of the checks.
        /// </summary>
        public ValidationResult Export(TextWriter writer, bool validate)
        {
            var result = validate ? Validate() : ValidationResult.ValidResult;
            if (result.IsValid)
                Export(writer);
            return result;
        }
    }
}
