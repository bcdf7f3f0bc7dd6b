/*
 * Adds IEC 61850 control settings to a double TU parameter: value type, padding, ON/OFF values,
 * ctlModel, LD, object, orCat, orIdent, the check flags, test and ctlNum, each raising change
 * notification on set. The constructor always offers BOOLEAN and offers BIT-STRING only when the
 * client feature check passes. Padding and ON/OFF editing are available only for BIT-STRING, while
 * BOOLEAN forces ON=1 and OFF=0. CopySpecific takes all of these from another instance, matching
 * the enum choices to this instance's own lists by EnumIndex.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Iec61850ParameterAddressTuDouble : ParameterAddressTuDouble
    {
        /// <summary>
        /// The generic TU settings panel stays hidden for IEC 61850, which uses the fields below
        /// instead.
        /// </summary>
        public override Visibility TuSettingsVisibility => Visibility.Collapsed;

        /// <summary>
        /// Checked again on every read, whereas the value-type list is built only once in the
        /// constructor.
        /// </summary>
        public virtual bool ControlValueSettingsAvailable => Encs3mV2Features.Iec61850_Client_ControlValueSettingsAvalability(_viewModel);


        public string ControlValueTypeDescription => "Value type";
        public string ControlValueTypeToolTip => ControlValueTypeDescription;
        public List<EnumDescriptor> ControlValueTypesList { get; set; }
        EnumDescriptor _controlValueType = null;
        public EnumDescriptor ControlValueType
        {
            get
            {
                // Until a type is chosen, the first list entry applies, and the constructor always
                // puts BOOLEAN (EnumIndex 3) first.
                if (_controlValueType != null)
                {
                    return _controlValueType;
                }
                return ControlValueTypesList.FirstOrDefault();
            }
            set
            {
                _controlValueType = value;
                UpdateControlValueType();
            }
        }
        /// <summary>
        /// Padding and the ON/OFF value fields and values depend on the value type, so their
        /// bindings are refreshed when it changes.
        /// </summary>
        void UpdateControlValueType()
        {
            OnPropertyChanged("ControlValueType");
            OnPropertyChanged("ControlValueAvailable");
            OnPropertyChanged("ControlValuePaddingAvailable");
            OnPropertyChanged("ControlValueOn");
            OnPropertyChanged("ControlValueOff");
        }


        /// <summary>
        /// EnumIndex 4 is the BIT-STRING entry built in the constructor.
        /// </summary>
        public virtual bool ControlValuePaddingAvailable => ControlValueSettingsAvailable && ControlValueType?.EnumIndex == 4;
        public string ControlValuePaddingDescription => "Value padding";
        public string ControlValuePaddingToolTip => ControlValuePaddingDescription;
        byte _controlValuePadding = 0;
        public byte ControlValuePadding
        {
            get
            {
                return _controlValuePadding;
            }
            set
            {
                // Padding is kept in 0..7, so 9 is stored as 7.
                _controlValuePadding = value > 7 ? (byte)7 : value;
                OnPropertyChanged("ControlValuePadding");
            }
        }


        /// <summary>
        /// ON/OFF values are editable only for BIT-STRING (EnumIndex 4).
        /// </summary>
        public virtual bool ControlValueAvailable => ControlValueSettingsAvailable && ControlValueType?.EnumIndex == 4;
        public string ControlValueOnDescription => "Value ON";
        public string ControlValueOnToolTip => ControlValueOnDescription;
        byte _controlValueOn = 0;
        public byte ControlValueOn
        {
            get
            {
                // For BOOLEAN (EnumIndex 3), ON reads as 1 whatever is stored. The stored value is
                // kept and shows again once the type changes back.
                return ControlValueType?.EnumIndex == 3 ? (byte)1: _controlValueOn;
            }
            set
            {
                _controlValueOn = value;
                OnPropertyChanged("ControlValueOn");
            }
        }
        public string ControlValueOffDescription => "Value OFF";
        public string ControlValueOffToolTip => ControlValueOffDescription;
        byte _controlValueOff = 0;
        public byte ControlValueOff
        {
            get
            {
                // For BOOLEAN, OFF reads as 0, mirroring ControlValueOn.
                return (ControlValueType?.EnumIndex == 3) ? (byte)0 : _controlValueOff;
            }
            set
            {
                _controlValueOff = value;
                OnPropertyChanged("ControlValueOff");
            }
        }



        public virtual Visibility CtlModelVisibility => Visibility.Visible;
        public string CtlModelDescription => "CtlModel";
        public string CtlModelToolTip => CtlModelDescription;
        public List<EnumDescriptor> ListCtlModels { get; set; }
        EnumDescriptor _ctlModel = null;
        public EnumDescriptor CtlModel
        {
            get
            {
                if (_ctlModel != null)
                {
                    return _ctlModel;
                }
                // With no explicit choice, the first model in the list
                // (direct-with-normal-security) applies.
                return ListCtlModels.FirstOrDefault();
            }
            set
            {
                _ctlModel = value;
                OnPropertyChanged("CtlModel");
            }
        }
      
        public string LdDescription => "LD";
        public string LdToolTip => LdDescription;
        string _ld = null;
        public string Ld
        {
            get
            {
                return _ld;
            }
            set
            {
                _ld = value;
                OnPropertyChanged("Ld");
            }
        }

        public string ObjectDescription => "Object";
        public string ObjectToolTip => ObjectDescription;
        string _object = null;
        public string Object
        {
            get
            {
                return _object;
            }
            set
            {
                _object = value;
                OnPropertyChanged("Object");
            }
        }

        public string OrCatDescription => "orCat";
        public string OrCatToolTip => OrCatDescription;
        public List<string> ListOrCats { get; set; }
        byte _orCat = 0;
        public byte OrCat
        {
            get
            {
                return _orCat;
            }
            set
            {
                _orCat = value;
                OnPropertyChanged("OrCat");
            }
        }

        public string OrIdentDescription => "orIdent";
        public string OrIdentToolTip => OrIdentDescription;

        /// <summary>
        /// Raw orIdent bytes parsed from hex text. The list is created once in the constructor and
        /// is only cleared and refilled after that, never replaced.
        /// </summary>
        public List<byte> OrIdent { get; set; }
        /// <summary>
        /// True when the last byte came from a single hex digit, so that the getter prints it
        /// without a leading zero and an odd digit count survives a round trip.
        /// </summary>
        bool _orIdentPart = false;
        public string OrIdentString
        {
            get
            {
                string orIdentString = string.Empty;
                // Only the first 64 bytes are rendered, and the loop stops earlier when the list
                // is shorter.
                for (int i = 0; i < 64; i++)
                {
                    if (i >= OrIdent.Count)
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(orIdentString))
                    {
                        orIdentString = $"{orIdentString} ";
                    }
                    // Bytes {0x0A, 0x3} with the partial flag set render as "0A 3". Without the
                    // flag they render as "0A 03".
                    if (i == OrIdent.Count - 1 && _orIdentPart)
                    {
                        orIdentString = $"{orIdentString}{System.Convert.ToString(OrIdent[i], 16).ToUpper()}";
                    }
                    else
                    {
                        orIdentString = $"{orIdentString}{System.Convert.ToString(OrIdent[i], 16).ToUpper().PadLeft(2, '0')}";
                    }
                }
                return orIdentString;
            }
            set
            {
                // Removes every non-hex character first, so "1A 2B 3" becomes "1A2B3".
                string orIdentValid = System.Text.RegularExpressions.Regex.Replace(value, @"[^0-9a-fA-F]", string.Empty);
                OrIdent.Clear();
                _orIdentPart = false;
                // Takes two digits per byte. For "1A2B3" the loop runs at 0, 2 and 4, and at 4
                // only one digit is left, so it sets the partial flag and yields 0x1A, 0x2B, 0x3.
                for (int i = 0; i < orIdentValid.Length; i+=2)
                {
                    if (i == orIdentValid.Length - 1)
                    {
                        _orIdentPart = true;
                    }
                    string orIdentPart = orIdentValid.Substring(i, _orIdentPart ? 1 : 2);
                    OrIdent.Add(System.Convert.ToByte(orIdentPart, 16));
                }
                OnPropertyChanged("OrIdentString");
            }
        }


        public string SynchrocheckDescription => "synchrocheck";
        public string SynchrocheckToolTip => SynchrocheckDescription;
        bool _synchrocheck = false;
        public bool Synchrocheck
        {
            get
            {
                return _synchrocheck;
            }
            set
            {
                _synchrocheck = value;
                OnPropertyChanged("Synchrocheck");
            }
        }

        public string InterlockcheckDescription => "interlock-check";
        public string InterlockcheckToolTip => InterlockcheckDescription;
        bool _interlockcheck = false;
        public bool Interlockcheck
        {
            get
            {
                return _interlockcheck;
            }
            set
            {
                _interlockcheck = value;
                OnPropertyChanged("Interlockcheck");
            }
        }

        public string TestDescription => "Test";
        public string TestToolTip => TestDescription;
        bool _test = false;
        public bool Test
        {
            get
            {
                return _test;
            }
            set
            {
                _test = value;
                OnPropertyChanged("Test");
            }
        }

        public string CtlNumDescription => "ctlNum";
        public string CtlNumToolTip => CtlNumDescription;
        byte _ctlNum = 0;
        public byte CtlNum
        {
            get
            {
                return _ctlNum;
            }
            set
            {
                _ctlNum = value;
                OnPropertyChanged("CtlNum");
            }
        }



        /// <summary>
        /// OrIdent and both lists are created here because the property getters read them without
        /// null checks.
        /// </summary>
        public Iec61850ParameterAddressTuDouble(string name, Device device, Encs3mV2ViewModel viewModel) : base(name, device, viewModel) 
        {
            OrIdent = new List<byte>();
            ListCtlModels = new List<EnumDescriptor>()
            {
                new EnumDescriptor(1, 1, 1, "direct-with-normal-security", "direct-with-normal-security"),
                new EnumDescriptor(4, 4, 4, "sbo-with-enhanced-security", "sbo-with-enhanced-security")
            };

            List<EnumDescriptor> controlValueTypesListDefault = new List<EnumDescriptor>()
            {
                new EnumDescriptor(0, 3, 3, "BOOLEAN", "BOOLEAN"),
                new EnumDescriptor(1, 4, 4, "BIT-STRING", "BIT-STRING")
            };
            // The value-type list is fixed at construction. If the feature becomes available
            // later, BIT-STRING is still missing from this instance's list.
            ControlValueTypesList = new List<EnumDescriptor>();
            ControlValueTypesList.Add(controlValueTypesListDefault.Where(x => x.EnumIndex == 3).FirstOrDefault());
            if (ControlValueSettingsAvailable)
            {
                ControlValueTypesList.Add(controlValueTypesListDefault.Where(x => x.EnumIndex == 4).FirstOrDefault());
            }

            ListOrCats = new List<string>()
            {
                "not-supported",
                "bay-control",
                "station-control",
                "remote-control",
                "automatic-bay",
                "automatic-station",
                "automatic-remote",
                "maintenance",
                "process"
            };
        }

        public override void CopySpecific(ParameterAddress parameter)
        {
            // The cast requires the source to be the same IEC 61850 type.
            Iec61850ParameterAddressTuDouble par = (Iec61850ParameterAddressTuDouble)parameter;
            // Choices are matched by EnumIndex so that this instance's own descriptor objects are
            // selected. If the source's CtlModel has no match here, the result is null and the
            // getter falls back to the first entry.
            CtlModel = ListCtlModels.Where(c => c.EnumIndex == par.CtlModel.EnumIndex).FirstOrDefault();
            // If the source uses BIT-STRING but this list lacks it, the result is null and the
            // getter reports BOOLEAN. The setter also raises the dependent notifications.
            ControlValueType = ControlValueTypesList.Where(c => c.EnumIndex == par.ControlValueType.EnumIndex).FirstOrDefault();
            ControlValuePadding = par.ControlValuePadding;
            ControlValueOn = par.ControlValueOn;
            ControlValueOff = par.ControlValueOff;
            Ld = par.Ld;
            Object = par.Object;
            OrCat = par.OrCat;
            // The bytes are copied into this instance's own list rather than sharing the source
            // list. The partial flag is copied with them so the hex text renders the same way.
            OrIdent.Clear();
            OrIdent.AddRange(par.OrIdent);
            _orIdentPart = par._orIdentPart;
            Synchrocheck = par.Synchrocheck;
            Interlockcheck =par.Interlockcheck;
            Test = par.Test;
            CtlNum = par.CtlNum;
        }
    }
}
