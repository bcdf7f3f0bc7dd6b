using System;
using System.IO;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Export of the device's IEC 61850 server as an SCL (CID) file: edition 1 as SCL 2003,
    /// edition 2.0 as SCL 2007.
    /// </summary>
    internal abstract class DeviceScl
    {
        protected readonly Encs3mV2ViewModel _cfg;

        /// <summary>
        /// Name of the tool written in the file's header.
        /// </summary>
        protected readonly string _toolID;

        protected DeviceScl(Encs3mV2ViewModel cfg, string toolID)
        {
            _cfg = cfg;
            _toolID = toolID;
        }

        protected abstract ValidationResult Validate();

        protected abstract void Export(TextWriter writer);

        /// <summary>
        /// Writes the device's model in the SCL version of its edition; a model that does not
        /// validate is not written.
        /// </summary>
        public static void Export(TextWriter writer, Encs3mV2ViewModel cfg, string toolID)
        {
            var edition = (EditionEnum)cfg.Iec61850Model.Common.Edition.SeqIndex;
            DeviceScl scl = edition == EditionEnum.edition1
                ? new DeviceScl2003(cfg, toolID)
                : new DeviceScl2007(cfg, toolID);
            ValidationResult result = scl.Validate();
            if (!result.IsValid)
            {
                throw new InvalidOperationException(result.ErrorContent?.ToString());
            }
            scl.Export(writer);
        }
    }
}
