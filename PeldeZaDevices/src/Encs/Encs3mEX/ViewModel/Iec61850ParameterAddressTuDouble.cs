/*
 * A WPF-bindable view model for a double-point telecontrol address on the IEC 61850 client of the
 * Encs3mEX device. It exposes control settings: value type, ON/OFF values, padding, control model,
 * LD, object, originator category and identifier, check flags and ctlNum. Each setter stores into
 * a backing field and raises a property change. Changing the value type also re-announces the
 * properties that depend on it. The constructor builds the choice lists, `OrIdentString` converts
 * between the identifier bytes and hex text, and `CopySpecific` transfers every setting from
 * another instance of the same class.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;

    public class Iec61850ParameterAddressTuDouble : ParameterAddressTuDouble
    {
        #region Private fields

        /// <summary>
        /// Null means no explicit choice, so the `ControlValueType` getter falls back to the first
        /// entry of `ControlValueTypesList`.
        /// </summary>
        private EnumDescriptor _controlValueType;

        private Byte _controlValuePadding;

        private Byte _controlValueOn;

        private Byte _controlValueOff;

        private EnumDescriptor _ctlModel;

        private String _ld;

        private String _object;

        private Byte _orCat;

        /// <summary>
        /// True when the last `OrIdent` byte was parsed from a single hex digit, so `OrIdentString`
        /// writes it back without a leading zero.
        /// </summary>
        private Boolean _orIdentPart;

        private Boolean _synchrocheck;

        private Boolean _interlockcheck;

        private Boolean _test;

        private Byte _ctlNum;

        #endregion

        public override Visibility TuSettingsVisibility => Visibility.Collapsed;

        public virtual Boolean ControlValueSettingsAvailable =>
            Encs3mEXFeatures.Iec61850_Client_ControlValueSettingsAvalability(this._viewModel);

        public String ControlValueTypeDescription { get { return "Value type"; } }

        public String ControlValueTypeToolTip { get { return ControlValueTypeDescription; } }

        public List<EnumDescriptor> ControlValueTypesList { get; set; }

        public EnumDescriptor ControlValueType
        {
            // The constructor always puts BOOLEAN (EnumIndex 3) first in the list, so an unset
            // type reads as BOOLEAN.
            get { return this._controlValueType ?? ControlValueTypesList.FirstOrDefault(); }
            set
            {
                this._controlValueType = value;
                UpdateControlValueType();
            }
        }

        /// <summary>
        /// Changing the type changes whether the value and padding editors apply and what the
        /// ON/OFF values read, so these are re-announced along with the type itself.
        /// </summary>
        void UpdateControlValueType()
        {
            OnPropertyChanged(nameof(ControlValueType));
            OnPropertyChanged(nameof(ControlValueAvailable));
            OnPropertyChanged(nameof(ControlValuePaddingAvailable));
            OnPropertyChanged(nameof(ControlValueOn));
            OnPropertyChanged(nameof(ControlValueOff));
        }

        /// <summary>
        /// The padding editor applies only to BIT-STRING (EnumIndex 4), and only when the feature
        /// check allows control value settings; `ControlValueAvailable` uses the same test.
        /// </summary>
        public virtual Boolean ControlValuePaddingAvailable =>
            ControlValueSettingsAvailable && ControlValueType?.EnumIndex == 0x04;

        public String ControlValuePaddingDescription { get { return "Value padding"; } }

        public String ControlValuePaddingToolTip { get { return ControlValuePaddingDescription; } }

        public Byte ControlValuePadding
        {
            get { return this._controlValuePadding; }
            set
            {
                // Values above 7 are clamped rather than rejected, e.g. 12 is stored as 7.
                this._controlValuePadding = value > 7 ? (Byte)7 : value;
                OnPropertyChanged(nameof(ControlValuePadding));
            }
        }

        public virtual Boolean ControlValueAvailable =>
            ControlValueSettingsAvailable && ControlValueType?.EnumIndex == 0x04;

        public String ControlValueOnDescription { get { return "Value ON"; } }

        public String ControlValueOnToolTip { get { return ControlValueOnDescription; } }

        public Byte ControlValueOn
        {
            get
            {
                // For BOOLEAN the ON value reads as a fixed 1 whatever is stored, and the stored
                // byte is kept, so switching back to BIT-STRING shows it again.
                if (ControlValueType?.EnumIndex == 0x03)
                {
                    return 0x01;
                }

                return this._controlValueOn;
            }
            set
            {
                this._controlValueOn = value;
                OnPropertyChanged(nameof(ControlValueOn));
            }
        }

        public String ControlValueOffDescription { get { return "Value OFF"; } }

        public String ControlValueOffToolTip { get { return ControlValueOffDescription; } }

        public Byte ControlValueOff
        {
            get
            {
                // For BOOLEAN the OFF value reads as a fixed 0; the stored byte is left untouched,
                // as with `ControlValueOn`.
                if (ControlValueType?.EnumIndex == 0x03)
                {
                    return 0x00;
                }

                return this._controlValueOff;
            }
            set
            {
                this._controlValueOff = value;
                OnPropertyChanged(nameof(ControlValueOff));
            }
        }

        public virtual Visibility CtlModelVisibility => Visibility.Visible;

        public String CtlModelDescription { get { return "CtlModel"; } }

        public String CtlModelToolTip { get { return CtlModelDescription; } }

        public List<EnumDescriptor> ListCtlModels { get; set; }

        public EnumDescriptor CtlModel
        {
            // An unset model falls back to the first list entry, direct-with-normal-security.
            get { return this._ctlModel ?? ListCtlModels.FirstOrDefault(); }
            set
            {
                this._ctlModel = value;
                OnPropertyChanged(nameof(CtlModel));
            }
        }

        public String LdDescription { get { return "LD"; } }

        public String LdToolTip { get { return LdDescription; } }

        public String Ld
        {
            get { return this._ld; }
            set
            {
                this._ld = value;
                OnPropertyChanged(nameof(Ld));
            }
        }

        public String ObjectDescription { get { return "Object"; } }

        public String ObjectToolTip { get { return ObjectDescription; } }

        public String Object
        {
            get { return this._object; }
            set
            {
                this._object = value;
                OnPropertyChanged(nameof(Object));
            }
        }

        public String OrCatDescription { get { return "orCat"; } }

        public String OrCatToolTip { get { return OrCatDescription; } }

        public List<String> ListOrCats { get; set; }

        public Byte OrCat
        {
            get { return this._orCat; }
            set
            {
                this._orCat = value;
                OnPropertyChanged(nameof(OrCat));
            }
        }

        public String OrIdentDescription { get { return "orIdent"; } }

        public String OrIdentToolTip { get { return OrIdentDescription; } }

        public List<Byte> OrIdent { get; set; }

        /// <summary>
        /// Joins the bytes as uppercase hex separated by spaces, padding each to two digits except
        /// a final half byte. For example, bytes 0x0A, 0x03 with the half-byte flag set give "0A
        /// 3".
        /// </summary>
        public String OrIdentString
        {
            get
            {
                String result = String.Empty;

                // At most 64 bytes are shown; any further entries in `OrIdent` are not displayed.
                for (Int32 i = 0; i < 64; i++)
                {
                    if (i >= OrIdent.Count)
                    {
                        break;
                    }

                    // A space goes before every byte except the first, so there are no leading or
                    // trailing separators.
                    if (result != String.Empty)
                    {
                        result += " ";
                    }

                    if (i == OrIdent.Count - 1 && this._orIdentPart)
                    {
                        result += Convert.ToString(OrIdent[i], 16).ToUpper();
                    }
                    else
                    {
                        result += Convert.ToString(OrIdent[i], 16).ToUpper().PadLeft(2, '0');
                    }
                }

                return result;
            }
            set
            {
                // Strips every non-hex character and then reads the rest in pairs. For example,
                // "1a-2b 3" becomes "1a2b3" and yields 0x1A, 0x2B, 0x03 with the half-byte flag
                // set, which the getter shows as "1A 2B 3". A null value makes `Regex.Replace`
                // throw.
                String part = Regex.Replace(value, "[^0-9a-fA-F]", String.Empty);

                // The existing list is emptied in place and the flag reset, so a value with an
                // even number of digits clears any earlier half byte.
                OrIdent.Clear();
                this._orIdentPart = false;
                for (Int32 i = 0; i < part.Length; i += 2)
                {
                    // This is true only on the last pass when the digit count is odd, so only the
                    // final byte can come from one digit.
                    if (i == part.Length - 1)
                    {
                        this._orIdentPart = true;
                    }

                    String digits = part.Substring(i, this._orIdentPart ? 1 : 2);

                    OrIdent.Add(Convert.ToByte(digits, 16));
                }

                OnPropertyChanged(nameof(OrIdentString));
            }
        }

        public String SynchrocheckDescription { get { return "synchrocheck"; } }

        public String SynchrocheckToolTip { get { return SynchrocheckDescription; } }

        public Boolean Synchrocheck
        {
            get { return this._synchrocheck; }
            set
            {
                this._synchrocheck = value;
                OnPropertyChanged(nameof(Synchrocheck));
            }
        }

        public String InterlockcheckDescription { get { return "interlock-check"; } }

        public String InterlockcheckToolTip { get { return InterlockcheckDescription; } }

        public Boolean Interlockcheck
        {
            get { return this._interlockcheck; }
            set
            {
                this._interlockcheck = value;
                OnPropertyChanged(nameof(Interlockcheck));
            }
        }

        public String TestDescription { get { return "Test"; } }

        public String TestToolTip { get { return TestDescription; } }

        public Boolean Test
        {
            get { return this._test; }
            set
            {
                this._test = value;
                OnPropertyChanged(nameof(Test));
            }
        }

        public String CtlNumDescription { get { return "ctlNum"; } }

        public String CtlNumToolTip { get { return CtlNumDescription; } }

        public Byte CtlNum
        {
            get { return this._ctlNum; }
            set
            {
                this._ctlNum = value;
                OnPropertyChanged(nameof(CtlNum));
            }
        }

        public Iec61850ParameterAddressTuDouble(String name, Device device, Encs3mEXViewModel viewModel) : base(name, device, viewModel)
        {
            // The list must exist before `OrIdentString` or `CopySpecific` touches it.
            this.OrIdent = new List<Byte>();

            // Each instance builds its own descriptor objects, so other code must match
            // descriptors by `EnumIndex`, not by reference.
            this.ListCtlModels = new List<EnumDescriptor>
            {
                new EnumDescriptor(1, 1, 1, "direct-with-normal-security", "direct-with-normal-security"),
                new EnumDescriptor(4, 4, 4, "sbo-with-enhanced-security", "sbo-with-enhanced-security"),
            };

            List<EnumDescriptor> types = new List<EnumDescriptor>
            {
                new EnumDescriptor(0, 3, 3, "BOOLEAN", "BOOLEAN"),
                new EnumDescriptor(1, 4, 4, "BIT-STRING", "BIT-STRING"),
            };

            this.ControlValueTypesList = new List<EnumDescriptor>();
            // BOOLEAN is always offered, which keeps the `ControlValueType` fallback from being
            // null.
            this.ControlValueTypesList.Add(types.Where(x => x.EnumIndex == 0x03).FirstOrDefault());

            // BIT-STRING is offered only if the feature check passes at construction time; the
            // list is not rebuilt later.
            if (ControlValueSettingsAvailable)
            {
                this.ControlValueTypesList.Add(types.Where(x => x.EnumIndex == 0x04).FirstOrDefault());
            }

            this.ListOrCats = new List<String>
            {
                "not-supported", "bay-control", "station-control", "remote-control", "automatic-bay", "automatic-station",
                "automatic-remote", "maintenance", "process"
            };
        }

        public override void CopySpecific(ParameterAddress parameter)
        {
            // The cast throws if the source is not of this same class.
            Iec61850ParameterAddressTuDouble par = (Iec61850ParameterAddressTuDouble)parameter;

            // Matching is by `EnumIndex` because the lists hold separate objects. If the source's
            // choice is absent here, for example BIT-STRING on an instance without it,
            // `FirstOrDefault` yields null and the getter falls back to the first entry.
            CtlModel = ListCtlModels.Where(c => c.EnumIndex == par.CtlModel.EnumIndex).FirstOrDefault();
            // `ControlValueType` is set through its property, so the dependent ON/OFF and
            // availability properties are re-announced.
            ControlValueType = ControlValueTypesList.Where(c => c.EnumIndex == par.ControlValueType.EnumIndex).FirstOrDefault();
            ControlValuePadding = par.ControlValuePadding;
            ControlValueOn = par.ControlValueOn;
            ControlValueOff = par.ControlValueOff;
            Ld = par.Ld;
            Object = par.Object;
            OrCat = par.OrCat;
            // The bytes are copied into this instance's own list rather than sharing the source
            // list. The half-byte flag is copied directly, bypassing the `OrIdentString` setter.
            OrIdent.Clear();
            OrIdent.AddRange(par.OrIdent);
            this._orIdentPart = par._orIdentPart;
            Synchrocheck = par.Synchrocheck;
            Interlockcheck = par.Interlockcheck;
            Test = par.Test;
            CtlNum = par.CtlNum;
        }
    }
}
