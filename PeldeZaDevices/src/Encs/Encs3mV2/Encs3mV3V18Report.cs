/*
 * Builds the parameter rows of the device report for LogicDODevice. For each logic TU/TS parameter
 * that is not flagged IsTsOprosa, it lists the name, group and coefficient, then the TS device and
 * TsMustBe links, then the TU on and off commands with their inversion flags. Every other device
 * goes to the inherited V17 table. Each row passes through CreateRowAndAddCurrentRowGroup, which
 * shows a null value as the localized not-chosen text.
 */
using System.Windows.Documents;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    
    // ReSharper disable once InconsistentNaming
    public class Encs3mV3V18Report : Encs3mV3V17Report
    {
        /// <summary>
        /// A null Value becomes Localization.NotChosen, and an empty string is written as it is.
        /// The null-conditional lookups below depend on this, so a missing Group shows not-chosen
        /// rather than a blank cell.
        /// </summary>
        public virtual void CreateRowAndAddCurrentRowGroup(string FieldName, string Value, TableRowGroup currentRowGroup)
        {
            if (Value == null)
            {
                currentRowGroup.Rows.Add(CreateRow(FieldName, Localization.NotChosen));
                return;
            }

            currentRowGroup.Rows.Add(CreateRow(FieldName, Value));
        }
        public override void CreateDevicesParametersTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            if (device is LogicDODevice)//сервируется под специальную задачу
            {
                foreach (var parameter in ((LogicDODevice)device).Parameters)
                {
                    // Parameters flagged IsTsOprosa add no rows.
                    if (parameter.IsTsOprosa == false)
                    {//только TsNo - базовый, а не трамплин
                        // Only LogicDODeviceParameterAddressLogicTuTs produces rows; any other
                        // parameter type is passed over without output.
                        switch (parameter)
                        {
                            case LogicDODeviceParameterAddressLogicTuTs _parameter :
                                CreateRowAndAddCurrentRowGroup(Localization.Name, _parameter.AddressName, currentRowGroup);
                                CreateRowAndAddCurrentRowGroup(Localization.Group, _parameter.Group?.Name, currentRowGroup);
                                CreateRowAndAddCurrentRowGroup(Localization.Coefficient, _parameter.CoeffString, currentRowGroup);

                                CreateRowAndAddCurrentRowGroup(_parameter.TsDeviceDescription, _parameter.TsDevice?.FullName, currentRowGroup);
                                CreateRowAndAddCurrentRowGroup(_parameter.InvertTsDeviceDescription, GetBooleanSymbol(_parameter.InvertTsDevice), currentRowGroup);
                                CreateRowAndAddCurrentRowGroup(_parameter.TsMustBeDescription, _parameter.TsMustBe?.FullName, currentRowGroup);

                                CreateRowAndAddCurrentRowGroup("ON", _parameter.TuOn?.FullName, currentRowGroup);
                                // The inversion row is added only when TuOn is a
                                // ParameterAddressTu. It reads that command's Inverse flag and
                                // uses the same label as the TS device inversion row.
                                if (_parameter.TuOn != null && _parameter.TuOn is ParameterAddressTu)
                                {
                                    CreateRowAndAddCurrentRowGroup(_parameter.InvertTsDeviceDescription, 
                                        GetBooleanSymbol(((ParameterAddressTu)_parameter.TuOn).Inverse), currentRowGroup);
                                }

                                CreateRowAndAddCurrentRowGroup("OFF", _parameter.TuOff?.FullName, currentRowGroup);
                                if (_parameter.TuOff != null && _parameter.TuOff is ParameterAddressTu)
                                {
                                    CreateRowAndAddCurrentRowGroup(_parameter.InvertTsDeviceDescription,
                                        GetBooleanSymbol(((ParameterAddressTu)_parameter.TuOff).Inverse), currentRowGroup);
                                }
                                // Empty strings are not null, so this adds a blank separator row
                                // after each parameter.
                                CreateRowAndAddCurrentRowGroup("", "", currentRowGroup);
                                break;
                        }

                    }
                }
                // Returning here keeps the base table from also being added for LogicDODevice.
                return;
            }
    
            base.CreateDevicesParametersTableSetting(device, currentRowGroup);
        }
        
    }
}
