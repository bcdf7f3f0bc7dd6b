/*
 * Holds the editable settings for one internal digital-input parameter as view-model state. These
 * are four float voltage thresholds, four integer selections paired with fixed label lists, and a
 * fast-mode flag. Each float has a text twin whose setter runs the entered text through
 * InputValueValidator and then raises a change notification under the float's own name. The
 * Description and ToolTip properties return fixed text, with every tooltip repeating its
 * description. The constructor only fills the label lists, so all numeric values start at zero and
 * the flag at false until something sets them.
 */
using PeldeZa.Encs.Common;
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// Extends ParameterAddress, so the change notifications raised here go through that base
    /// class's OnPropertyChanged.
    /// </summary>
    public class InternalDIDeviceParameterAddressTs : ParameterAddress
    {
        #region Properties

        #region VoltageOFF
        public string VoltageOFFDescription { get { return "Voltage OFF"; } }
        public string VoltageOFFToolTip { get { return VoltageOFFDescription; } }
        public float VoltageOFF { get; set; }
        public string VoltageOFFString
        {
            // ToString without a format provider follows the current culture, so 2.5 shows as
            // "2,5" under a culture that uses a decimal comma.
            get { return VoltageOFF.ToString(); }
            set
            {
                // The current VoltageOFF is passed along with the typed text, and whatever
                // InputValueValidator returns becomes the new value.
                VoltageOFF = InputValueValidator.ConvertToFloatValid(value, VoltageOFF);
                // The notification uses the float's name, not the string property's; the other
                // three voltages repeat this pattern.
                base.OnPropertyChanged("VoltageOFF");
            }
        }

        #endregion

        #region VoltageON

        public string VoltageONDescription { get { return "Voltage ON"; } }
        public string VoltageONToolTip { get { return VoltageONDescription; } }
        public float VoltageON { get; set; }
        public string VoltageONString
        {
            get { return VoltageON.ToString(); }
            set
            {
                VoltageON = InputValueValidator.ConvertToFloatValid(value, VoltageON);
                base.OnPropertyChanged("VoltageON");
            }
        }

        #endregion
        #region InrushReArmVoltage
        public string InrushReArmVoltageDescription { get { return "Inrush Re Arm Voltage"; } }
        public string InrushReArmVoltageToolTip { get { return InrushReArmVoltageDescription; } }
        public float InrushReArmVoltage { get; set; }
        public string InrushReArmVoltageString
        {
            get { return InrushReArmVoltage.ToString(); }
            set
            {
                InrushReArmVoltage = InputValueValidator.ConvertToFloatValid(value, InrushReArmVoltage);
                base.OnPropertyChanged("InrushReArmVoltage");
            }
        }
        #endregion
        #region InrushCurrentVoltage

        public string InrushCurrentVoltageDescription { get { return "Inrush Current Voltage"; } }
        public string InrushCurrentVoltageToolTip { get { return InrushCurrentVoltageDescription; } }
        public float InrushCurrentVoltage { get; set; }
        public string InrushCurrentVoltageString
        {
            get { return InrushCurrentVoltage.ToString(); }
            set
            {
                InrushCurrentVoltage = InputValueValidator.ConvertToFloatValid(value, InrushCurrentVoltage);
                base.OnPropertyChanged("InrushCurrentVoltage");
            }
        }
        #endregion

        #region DutyCycleInrushCurrent
        /// <summary>
        /// Four labels in display order: index 0 turns duty-cycle limiting off, and indices 1 to 3
        /// give 1.6, 3.1 and 6.3 percent.
        /// </summary>
        public List<string> ListDutyCycleInrushCurrent { get; set; }

        public string DutyCycleInrushCurrentDescription { get { return "Duty Cycle Inrush Current"; } }
        public string DutyCycleInrushCurrentToolTip { get { return DutyCycleInrushCurrentDescription; } }
        /// <summary>
        /// Plain auto-property that raises no change notification of its own, unlike the voltage
        /// text setters.
        /// </summary>
        public int DutyCycleInrushCurrent { get; set; }
        #endregion

        #region InrushCurrentTime
        public List<string> ListInrushCurrentTime { get; set; }

        public string InrushCurrentTimeDescription { get { return "Inrush Current Time"; } }
        public string InrushCurrentTimeToolTip { get { return InrushCurrentTimeDescription; } }
        public int InrushCurrentTime { get; set; }
        #endregion
        #region InrushCurrent
        public List<string> ListInrushCurrent { get; set; }

        public string InrushCurrentDescription { get { return "Inrush Current"; } }
        public string InrushCurrentToolTip { get { return InrushCurrentDescription; } }
        public int InrushCurrent { get; set; }
        #endregion

        #region BiasCurrent
        public List<string> ListBiasCurrent { get; set; }

        public string BiasCurrentDescription { get { return "Bias Current"; } }
        public string BiasCurrentToolTip { get { return BiasCurrentDescription; } }
        public int BiasCurrent { get; set; }
        #endregion

        #region EnableFASTmode

        public string EnableFASTmodeDescription { get { return "Enable FAST mode"; } }
        public string EnableFASTmodeToolTip { get { return EnableFASTmodeDescription; } }
        /// <summary>
        /// Plain bool that raises no notification when set.
        /// </summary>
        public bool EnableFASTmode { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// All four lists are built fresh for each instance, so every parameter owns its own label
        /// lists.
        /// </summary>
        public InternalDIDeviceParameterAddressTs(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel) : base(name, parameterType, device, viewModel)
        {
            ListDutyCycleInrushCurrent = new List<string>();
            ListDutyCycleInrushCurrent.Add("Duty Cycle limiting function off");
            ListDutyCycleInrushCurrent.Add("Duty Cycle = 1.6 %");
            ListDutyCycleInrushCurrent.Add("Duty Cycle = 3.1 %");
            ListDutyCycleInrushCurrent.Add("Duty Cycle = 6.3 %");

            // Sixteen labels rising in 8 ms steps from 0 ms, so index n reads n × 8 ms. For
            // example, index 5 is "40ms" and index 15 is "120ms".
            ListInrushCurrentTime = new List<string>();
            ListInrushCurrentTime.Add("0ms");
            ListInrushCurrentTime.Add("8ms");
            ListInrushCurrentTime.Add("16ms");
            ListInrushCurrentTime.Add("24ms");
            ListInrushCurrentTime.Add("32ms");
            ListInrushCurrentTime.Add("40ms");
            ListInrushCurrentTime.Add("48ms");
            ListInrushCurrentTime.Add("56ms");
            ListInrushCurrentTime.Add("64ms");
            ListInrushCurrentTime.Add("72ms");
            ListInrushCurrentTime.Add("80ms");
            ListInrushCurrentTime.Add("88ms");
            ListInrushCurrentTime.Add("96ms");
            ListInrushCurrentTime.Add("104ms");
            ListInrushCurrentTime.Add("112ms");
            ListInrushCurrentTime.Add("120ms");

            // Sixteen labels where index 0 is 50 μA and each later index n reads n × 7 mA. For
            // example, index 3 is "21mA" and index 15 is "105mA".
            ListInrushCurrent = new List<string>();
            ListInrushCurrent.Add("50μA");
            ListInrushCurrent.Add("7mA");
            ListInrushCurrent.Add("14mA");
            ListInrushCurrent.Add("21mA");
            ListInrushCurrent.Add("28mA");
            ListInrushCurrent.Add("35mA");
            ListInrushCurrent.Add("42mA");
            ListInrushCurrent.Add("49mA");
            ListInrushCurrent.Add("56mA");
            ListInrushCurrent.Add("63mA");
            ListInrushCurrent.Add("70mA");
            ListInrushCurrent.Add("77mA");
            ListInrushCurrent.Add("84mA");
            ListInrushCurrent.Add("91mA");
            ListInrushCurrent.Add("98mA");
            ListInrushCurrent.Add("105mA");

            // Sixteen labels where index 0 is 50 μA and each later index n reads n × 0.25 mA. For
            // example, index 4 is "1mA" and index 15 is "3.75mA".
            ListBiasCurrent = new List<string>();
            ListBiasCurrent.Add("50μA");
            ListBiasCurrent.Add("0.25mA");
            ListBiasCurrent.Add("0.5mA");
            ListBiasCurrent.Add("0.75mA");
            ListBiasCurrent.Add("1mA");
            ListBiasCurrent.Add("1.25mA");
            ListBiasCurrent.Add("1.5mA");
            ListBiasCurrent.Add("1.75mA");
            ListBiasCurrent.Add("2mA");
            ListBiasCurrent.Add("2.25mA");
            ListBiasCurrent.Add("2.5mA");
            ListBiasCurrent.Add("2.75mA");
            ListBiasCurrent.Add("3mA");
            ListBiasCurrent.Add("3.25mA");
            ListBiasCurrent.Add("3.5mA");
            ListBiasCurrent.Add("3.75mA");
        }
    }
}
