/*
 * Describes the Enmv polling device for the Encs3mV2 view model. It reports itself as type Enmv on
 * the FT3 protocol. Its constructor fills Parameters with a fixed list of 27 addresses: a
 * polling-state entry, 24 Ts entries and 2 Tu entries. It then hands control to the base class
 * through Init. Nothing here overrides visibility or copy behaviour, so those come from Device
 * unchanged.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class EnmvDevice : Device
    {
        /// <summary>
        /// This constant device type, together with Protocol, is what the base class and view model
        /// can read to tell this device apart from the other Device subclasses.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Enmv; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        /// <summary>
        /// The view model is passed both to the base constructor and to every ParameterAddress, so
        /// each entry is tied to this device and to the same view model.
        /// </summary>
        public EnmvDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Parameters is an ordered ObservableCollection, so each entry's index is fixed by its
            // place in this initializer. Inserting or reordering entries shifts every later index.
            // Ts labels are built as the localized Ts text, a space and a two-digit number, for
            // example "01" through "24", so they sort and align by text. The two Tu entries are
            // not built with ParameterAddress directly. They come from
            // Encs3mV2Features.DeviceCreateParameterTu, which receives the view model, the label
            // and this device.
            this.Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "08", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "09", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "10", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "11", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "12", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "13", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "14", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "15", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "16", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "17", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "18", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "19", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "20", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "21", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "22", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "23", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "24", ParameterTypeEnum.Ts, this, viewModel),

                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.Tu + " " + "01", this),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.Tu + " " + "02", this)
            };

            // Init runs only after Parameters has been assigned, so it works on the finished
            // 27-entry list.
            Init();
        }
    }
}
