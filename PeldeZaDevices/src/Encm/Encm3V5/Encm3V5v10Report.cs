/*
 * Changes how logic DO devices are written in the device parameters table, and adds a row helper
 * that substitutes a "not chosen" text for missing values. CreateDevicesParametersTableSetting
 * handles LogicDODevice itself and passes every other device to the inherited version. Each
 * qualifying parameter is written through CreateRowAndAddCurrentRowGroup into the row group
 * supplied by the caller.
 */
using PeldeZa.Properties;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Отчет для ЭНЦМ3.5-10
    /// </summary>
    public class Encm3V5v10Report : Encm3V5v09Report
    {
        /// <summary>
        /// Добавить строку с названием поля и значением (или пометкой "не выбрано")
        /// </summary>
        public virtual void CreateRowAndAddCurrentRowGroup(string FieldName, string Value, TableRowGroup currentRowGroup)
        {
            // Only null is replaced with Localization.NotChosen. An empty string is written as it
            // is, and that is how the blank separator row after each parameter is produced.
            if (Value == null)
            {
                currentRowGroup.Rows.Add(CreateRow(FieldName, Localization.NotChosen));
            }
            else
            {
                currentRowGroup.Rows.Add(CreateRow(FieldName, Value));
            }
        }
        public override void CreateDevicesParametersTableSetting(ViewModel.Device device, TableRowGroup currentRowGroup)
        {
            // For a LogicDODevice the inherited output is not written at all; only its logic TU/TS
            // parameters appear.
            if (device is ViewModel.LogicDODevice)
            {
                foreach (ViewModel.ParameterAddress item in ((ViewModel.LogicDODevice)device).Parameters)
                {
                    // Parameters flagged IsTsOprosa, and parameters of any other address type, are
                    // skipped without a row.
                    if (!item.IsTsOprosa && item is ViewModel.LogicDODeviceParameterAddressLogicTuTs)
                    {
                        ViewModel.LogicDODeviceParameterAddressLogicTuTs address = (ViewModel.LogicDODeviceParameterAddressLogicTuTs)item;
                        CreateRowAndAddCurrentRowGroup(Localization.Name, address.AddressName, currentRowGroup);
                        CreateRowAndAddCurrentRowGroup(Localization.Group, address.Group?.Name, currentRowGroup);
                        CreateRowAndAddCurrentRowGroup(Localization.Coefficient, address.CoeffString, currentRowGroup);
                        CreateRowAndAddCurrentRowGroup(address.TsDeviceDescription, address.TsDevice?.FullName, currentRowGroup);
                        CreateRowAndAddCurrentRowGroup(address.InvertTsDeviceDescription, GetBooleanSymbol(address.InvertTsDevice), currentRowGroup);
                        CreateRowAndAddCurrentRowGroup(address.TsMustBeDescription, address.TsMustBe?.FullName, currentRowGroup);

                        // The ON and OFF commands each get a name row, which shows the not-chosen
                        // text when the command is unset. An inverse row follows only when the
                        // command is a ParameterAddressTu, and it reuses the TS device invert
                        // label.
                        CreateRowAndAddCurrentRowGroup("ON", address.TuOn?.FullName, currentRowGroup);
                        if (address.TuOn != null && address.TuOn is ViewModel.ParameterAddressTu)
                        {
                            CreateRowAndAddCurrentRowGroup(address.InvertTsDeviceDescription, GetBooleanSymbol(((ViewModel.ParameterAddressTu)address.TuOn).Inverse), currentRowGroup);
                        }

                        CreateRowAndAddCurrentRowGroup("OFF", address.TuOff?.FullName, currentRowGroup);
                        if (address.TuOff != null && address.TuOff is ViewModel.ParameterAddressTu)
                        {
                            CreateRowAndAddCurrentRowGroup(address.InvertTsDeviceDescription, GetBooleanSymbol(((ViewModel.ParameterAddressTu)address.TuOff).Inverse), currentRowGroup);
                        }
                        // An empty label and an empty value leave a blank row between parameters.
                        CreateRowAndAddCurrentRowGroup("", "", currentRowGroup);
                    }
                }
            }
            else
            {
                base.CreateDevicesParametersTableSetting(device, currentRowGroup);
            }
        }
    }
}
