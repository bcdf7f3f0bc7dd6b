/*
 * Holds editable IEC 61850 addressing settings for device parameters as bindable view-model
 * objects. A shared Iec61850ParameterAddressBase carries a data type plus value, quality and
 * time-stamp paths. Each of these paths has a nesting level that resizes a matching collection of
 * per-step index bytes. The Ts and plain address classes each own one Base and copy it through
 * Base.Copy. Iec61850ParameterAddressTuDouble holds control settings whose availability depends on
 * the chosen value type and on a feature check against the view model. Copying goes through
 * CopySpecific overrides, which cast the source to their own type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using EnsCommon;

using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Groups the three addressing parts (value, quality, time stamp) that both
    /// Iec61850ParameterAddress and Iec61850ParameterAddressTs embed as Base. Each part has a path
    /// string and a nesting level, and the level setters keep the matching index collection at
    /// exactly that many entries.
    /// </summary>
    public class Iec61850ParameterAddressBase : NotifyPropertyChanged
    {
        public ushort ReportIndex { get; set; }
        public string ValueTypeDescription => "Data type";
        public string ValueTypeToolTip => ValueTypeDescription;
        private byte _valueType;
        /// <summary>
        /// The type and path setters raise change notifications under their own property names so
        /// bindings refresh.
        /// </summary>
        public byte ValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                _valueType = value;
                OnPropertyChanged("ValueType");
            }
        }
        private string _valuePath;
        public string ValuePath
        {
            get
            {
                return _valuePath;
            }
            set
            {
                _valuePath = value;
                OnPropertyChanged("ValuePath");
            }
        }
        public string ValueNestingLevelDescription => "Value Nesting Level";
        public string ValueNestingLevelToolTip => ValueNestingLevelDescription;
        private byte _valueNestingLevel;
        /// <summary>
        /// Setting the level resizes ValueNestingIndexes to the new count. For example, going from
        /// 3 to 1 drops the last two entries and their values, and going back to 3 appends two
        /// fresh entries with Value 0. The collection raises its own add and remove notifications.
        /// </summary>
        public byte ValueNestingLevel
        {
            get
            {
                return _valueNestingLevel;
            }
            set
            {
                _valueNestingLevel = value;
                UpdateParameters(ValueNestingIndexes, _valueNestingLevel);
            }
        }
        public string ValueNestingDescription => "Value Nesting Indexes";
        public string ValueNestingToolTip => ValueNestingDescription;
        public ObservableCollection<Iec61850ParameterAddressBaseIndex> ValueNestingIndexes { get; set; }
        private string _qualityPath;
        public string QualityPath
        {
            get
            {
                return _qualityPath;
            }
            set
            {
                _qualityPath = value;
                OnPropertyChanged("QualityPath");
            }
        }
        public string QualityNestingLevelDescription => "Quality Nesting Level";
        public string QualityNestingLevelToolTip => QualityNestingLevelDescription;
        private byte _qualityNestingLevel;
        /// <summary>
        /// Same resize rule as ValueNestingLevel, applied to QualityNestingIndexes.
        /// </summary>
        public byte QualityNestingLevel
        {
            get
            {
                return _qualityNestingLevel;
            }
            set
            {
                _qualityNestingLevel = value;
                UpdateParameters(QualityNestingIndexes, _qualityNestingLevel);
            }
        }
        public string QualityNestingDescription => "Quality Nesting Indexes";
        public string QualityNestingToolTip => QualityNestingDescription;
        public ObservableCollection<Iec61850ParameterAddressBaseIndex> QualityNestingIndexes { get; set; }
        private string _timePath;
        public string TimePath
        {
            get
            {
                return _timePath;
            }
            set
            {
                _timePath = value;
                OnPropertyChanged("TimePath");
            }
        }
        private byte _timeNestingLevel;
        /// <summary>
        /// Same resize rule as ValueNestingLevel, applied to TimeNestingIndexes.
        /// </summary>
        public byte TimeNestingLevel
        {
            get
            {
                return _timeNestingLevel;
            }
            set
            {
                _timeNestingLevel = value;
                UpdateParameters(TimeNestingIndexes, _timeNestingLevel);
            }
        }
        public string TimeNestingLevelDescription => "TimeStamp Nesting Level";
        public string TimeNestingLevelToolTip => TimeNestingLevelDescription;
        public string TimeNestingDescription => "TimeStamp Nesting Indexes";
        public string TimeNestingToolTip => TimeNestingDescription;
        public ObservableCollection<Iec61850ParameterAddressBaseIndex> TimeNestingIndexes { get; set; }

        public ushort Index { get; set; }

        /// <summary>
        /// Grows or shrinks the collection to num entries by appending new entries or removing from
        /// the end, so the entries that remain keep their values. For example, 2 entries with num 5
        /// gain three, 4 entries with num 1 lose three, and equal counts leave the collection
        /// unchanged.
        /// </summary>
        public void UpdateParameters(ObservableCollection<Iec61850ParameterAddressBaseIndex> parameters, int num)
        {
            ushort count = (ushort)parameters.Count;
            if (num > count)
            {
                for (int i = 0; i < (num - count); i++)
                {
                    parameters.Add(new Iec61850ParameterAddressBaseIndex());
                }
            }
            else if (num < count)
            {
                for (int i = 0;i < (count - num); i++)
                {
                    parameters.RemoveAt(parameters.Count - 1);
                }
            }
        }

        /// <summary>
        /// The three collections start empty, which matches the zero nesting levels.
        /// </summary>
        public Iec61850ParameterAddressBase() : base ()
        {
            ValueNestingIndexes = new ObservableCollection<Iec61850ParameterAddressBaseIndex>();
            QualityNestingIndexes = new ObservableCollection<Iec61850ParameterAddressBaseIndex>();
            TimeNestingIndexes = new ObservableCollection<Iec61850ParameterAddressBaseIndex>();
        }

        /// <summary>
        /// Copies the source settings into this instance in place rather than replacing the
        /// collections, so bindings to this instance's collections stay attached. Each level is
        /// assigned before its loop because the level setter resizes this collection to the source
        /// level, which gives the loop slots to write into. Each loop runs over the source
        /// collection's count and copies index Values by position.
        /// </summary>
        public virtual void Copy(Iec61850ParameterAddressBase parameter)
        {
            var par = parameter;
            this.ValueType = par.ValueType;
            this.ValuePath = par.ValuePath;
            this.ValueNestingLevel = par.ValueNestingLevel;
            for (int i = 0; i < par.ValueNestingIndexes.Count; i++)
            {
                this.ValueNestingIndexes[i].Value = par.ValueNestingIndexes[i].Value;
            }

            this.QualityPath = par.QualityPath;
            this.QualityNestingLevel = par.QualityNestingLevel;
            for (int i = 0; i < par.QualityNestingIndexes.Count; i++)
            {
                this.QualityNestingIndexes[i].Value = par.QualityNestingIndexes[i].Value;
            }

            this.TimePath = par.TimePath;
            this.TimeNestingLevel = par.TimeNestingLevel;
            for (int i = 0; i < par.TimeNestingIndexes.Count; i++)
            {
                this.TimeNestingIndexes[i].Value = par.TimeNestingIndexes[i].Value;
            }
            
            this.Index = par.Index;
        }
    }

    /// <summary>
    /// One byte of a nesting path, with one instance per nesting step. It raises a change
    /// notification so an edited index shows up in bindings.
    /// </summary>
    public class Iec61850ParameterAddressBaseIndex : NotifyPropertyChanged
    {
        private byte _value;
        public byte Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }
    }

    /// <summary>
    /// Adds IEC 61850 addressing to the Ts address through a Base instance created together with
    /// the address.
    /// </summary>
    public class Iec61850ParameterAddressTs : ParameterAddressTs
    {
        public Iec61850ParameterAddressBase Base { get; set; }

        public Iec61850ParameterAddressTs(string name, Device device, Encm3V5ViewModel viewModel) : base(name, device, viewModel)
        {
            Base = new Iec61850ParameterAddressBase();
        }

        /// <summary>
        /// Casts the source to its own type, so passing another parameter type throws
        /// InvalidCastException. Only the Base settings are copied here.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            var par = (Iec61850ParameterAddressTs)parameter;
            Base.Copy(par.Base);
        }
    }

    /// <summary>
    /// Adds IEC 61850 addressing to a general parameter address through its own Base instance.
    /// </summary>
    public class Iec61850ParameterAddress : ParameterAddress
    {
        public Iec61850ParameterAddressBase Base { get; set; }

        public Iec61850ParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encm3V5ViewModel viewModel) : base(name, parameterType, device, viewModel)
        {
            Base = new Iec61850ParameterAddressBase();
        }

        /// <summary>
        /// Same cast rule as the Ts variant; a source of another type throws InvalidCastException
        /// before anything is copied.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            var par = (Iec61850ParameterAddress)parameter;
            Base.Copy(par.Base);
        }
    }

    /// <summary>
    /// Control address carrying IEC 61850 control-service fields. It overrides TuSettingsVisibility
    /// to Collapsed.
    /// </summary>
    public class Iec61850ParameterAddressTuDouble : ParameterAddressTuDouble
    {
        public override Visibility TuSettingsVisibility => Visibility.Collapsed;

        /// <summary>
        /// Evaluated from the view model on every read. It decides whether the EnumIndex 4 type is
        /// offered in the constructor and whether the padding and value fields apply.
        /// </summary>
        public virtual bool ControlValueSettingsAvailable => Encm3V5Features.Iec61850_Client_ControlValueSettingsAvalability(_viewModel);

        #region ControlValueType

        public string ControlValueTypeDescription => "Value type";
        public string ControlValueTypeToolTip => ControlValueTypeDescription;
        public List<EnumDescriptor> ControlValueTypesList { get; set; }
        private EnumDescriptor _controlValueType;
        public EnumDescriptor ControlValueType
        {
            // With nothing chosen yet, this returns the entry added first in the constructor, so a
            // type is always shown. Null comes back only if the list is empty.
            get
            {
                if (_controlValueType == null)
                    return ControlValueTypesList.FirstOrDefault();
                else
                    return _controlValueType;
            }
            set
            {
                _controlValueType = value;
                UpdateControlValueType();
            }
        }
        /// <summary>
        /// Changing the type also changes whether the value and padding fields apply and what the
        /// ON/OFF values read, so these are announced together with the type.
        /// </summary>
        private void UpdateControlValueType()
        {
            OnPropertyChanged("ControlValueType");
            OnPropertyChanged("ControlValueAvailable");
            OnPropertyChanged("ControlValuePaddingAvailable");
            OnPropertyChanged("ControlValueOn");
            OnPropertyChanged("ControlValueOff");
        }
        /// <summary>
        /// True only when the feature check passes and the type with EnumIndex 4 is chosen; with
        /// the fallback type it is false.
        /// </summary>
        public virtual bool ControlValuePaddingAvailable => ControlValueSettingsAvailable && ControlValueType?.EnumIndex == 4;

        #endregion

        #region ControlValuePadding

        public string ControlValuePaddingDescription => "Value padding";
        public string ControlValuePaddingToolTip => ControlValuePaddingDescription;
        private byte _controlValuePadding;
        public byte ControlValuePadding
        {
            get
            {
                return _controlValuePadding;
            }
            set
            {
                // Caps the padding at 7, so 9 is stored as 7 and 5 stays 5. The notification is
                // raised even when the clamped value does not change.
                _controlValuePadding = (value > 7) ? (byte)7 : value;
                OnPropertyChanged("ControlValuePadding");
            }
        }

        #endregion

        #region ControlValueOn

        /// <summary>
        /// Uses the same condition as ControlValuePaddingAvailable, so both fields apply only to
        /// the EnumIndex 4 type.
        /// </summary>
        public virtual bool ControlValueAvailable => ControlValueSettingsAvailable && ControlValueType?.EnumIndex == 4;

        public string ControlValueOnDescription => "Value ON";
        public string ControlValueOnToolTip => ControlValueOnDescription;
        private byte _controlValueOn;
        public byte ControlValueOn
        {
            get
            {
                // For EnumIndex 3 the ON value always reads as 1, but the stored byte is kept.
                // Switching to another type therefore shows the earlier entry again.
                return ControlValueType?.EnumIndex == 3 ? (byte)1 : _controlValueOn;
            }
            set
            {
                _controlValueOn = value;
                OnPropertyChanged("ControlValueOn");
            }
        }

        #endregion

        #region ControlValueOff

        public string ControlValueOffDescription => "Value OFF";
        public string ControlValueOffToolTip => ControlValueOffDescription;
        private byte _controlValueOff;
        public byte ControlValueOff
        {
            get
            {
                // Counterpart of ControlValueOn: for EnumIndex 3 the OFF value always reads as 0,
                // and the stored byte is kept.
                return ControlValueType?.EnumIndex == 3 ? (byte)0 : _controlValueOff;
            }
            set
            {
                _controlValueOff = value;
                OnPropertyChanged("ControlValueOff");
            }
        }

        #endregion

        #region CtlModel

        public virtual Visibility CtlModelVisibility => Visibility.Visible;

        public string CtlModelDescription => "CtlModel";
        public string CtlModelToolTip => CtlModelDescription;
        public List<EnumDescriptor> ListCtlModels { get; set; }
        private EnumDescriptor _ctlModel;
        public EnumDescriptor CtlModel
        {
            get
            {
                // Falls back to the first control model in ListCtlModels when none has been set.
                if (_ctlModel == null)
                    return ListCtlModels.FirstOrDefault();
                else
                    return _ctlModel;
            }
            set
            {
                _ctlModel = value;
                OnPropertyChanged("CtlModel");
            }
        }

        #endregion

        #region Ld

        public string LdDescription => "LD";
        public string LdToolTip => LdDescription;
        private string _ld;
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

        #endregion

        #region Object

        public string ObjectDescription => "Object";
        public string ObjectToolTip => ObjectDescription;
        private string _object;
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

        #endregion

        #region orCat

        public string OrCatDescription => "orCat";
        public string OrCatToolTip => OrCatDescription;
        /// <summary>
        /// Nine names, at list positions 0 to 8, offered for OrCat.
        /// </summary>
        public List<string> ListOrCats { get; set; }
        private byte _orCat;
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

        #endregion

        #region orIdent

        public string OrIdentDescription => "orIdent";
        public string OrIdentToolTip => OrIdentDescription;
        public List<byte> OrIdent { get; set; }
        /// <summary>
        /// Text form of OrIdent, written as space-separated upper-case hex bytes; the getter shows
        /// at most the first 64 bytes.
        /// </summary>
        public string OrIdentString
        {
            get
            {
                string value = string.Empty;
                for (int i = 0; i < 64; i++)
                {
                    if (i >= OrIdent.Count)
                        break;

                    if (!string.IsNullOrEmpty(value))
                        value += " ";

                    // The last byte is written without a leading zero when the setter read an odd
                    // number of digits, so the typed text round-trips. For example, bytes 0x0A and
                    // 0x03 give "0A 3" with _orIdentPart set and "0A 03" without it.
                    if (i == OrIdent.Count - 1 && _orIdentPart)
                        value += Convert.ToString(OrIdent[i], 16).ToUpper();
                    else
                        value += Convert.ToString(OrIdent[i], 16).ToUpper().PadLeft(2, '0');
                }
                return value;
            }
            set
            {
                // Strips everything that is not a hex digit, so separators and stray characters
                // are ignored; "0a:b5-3" becomes "0ab53".
                string pureValue = System.Text.RegularExpressions.Regex.Replace(value, "[^0-9a-fA-F]", string.Empty);
                OrIdent.Clear();
                _orIdentPart = false;
                // Reads two digits per byte; with an odd digit count, the last step reads a single
                // digit and sets _orIdentPart. For example, "0ab53" gives 0x0A, 0xB5 and 0x03 with
                // the flag set. Text with no hex digits leaves OrIdent empty.
                for (int i = 0; i < pureValue.Length; i += 2)
                {
                    if (i == pureValue.Length - 1)
                    {
                        _orIdentPart = true;
                    }

                    string val = pureValue.Substring(i, _orIdentPart ? 1 : 2);
                    OrIdent.Add(Convert.ToByte(val, 16));
                }
                OnPropertyChanged("OrIdentString");
            }
        }

        /// <summary>
        /// Set when the last OrIdent byte came from a single hex digit. Only the string getter and
        /// CopySpecific read it.
        /// </summary>
        private bool _orIdentPart;

        #endregion

        #region synchrocheck

        public string SynchrocheckDescription => "synchrocheck";
        public string SynchrocheckToolTip => SynchrocheckDescription;
        private bool _synchrocheck;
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

        #endregion

        #region interlock-check

        public string InterlockcheckDescription => "interlock-check";
        public string InterlockcheckToolTip => InterlockcheckDescription;
        private bool _interlockcheck;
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

        #endregion

        #region Test

        public string TestDescription => "Test";
        public string TestToolTip => TestDescription;
        private bool _test;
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

        #endregion

        #region ctlNum

        public string CtlNumDescription => "ctlNum";
        public string CtlNumToolTip => CtlNumDescription;
        private byte _ctlNum;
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

        #endregion

        /// <summary>
        /// Builds the option lists per instance, so each address keeps its own EnumDescriptor
        /// objects. Each of the selection getters falls back to the first entry of its list.
        /// </summary>
        public Iec61850ParameterAddressTuDouble(string name, Device device, Encm3V5ViewModel viewModel) : base(name, device, viewModel)
        {
            OrIdent = new List<byte>();
            ListCtlModels = new List<EnumDescriptor>()
            {
                new EnumDescriptor(1, 1, 1, "direct-with-normal-security", "direct-with-normal-security"),
                new EnumDescriptor(4, 4, 4, "sbo-with-enhanced-security", "sbo-with-enhanced-security")
            };
            var valueTypes = new List<EnumDescriptor>()
            {
                new EnumDescriptor(0, 3, 3, "BOOLEAN", "BOOLEAN"),
                new EnumDescriptor(1, 4, 4, "BIT-STRING", "BIT-STRING"),
            };
            ControlValueTypesList = new List<EnumDescriptor>();
            ControlValueTypesList.Add(valueTypes.Where(x => x.EnumIndex == 3).FirstOrDefault());
            // The EnumIndex 4 type is offered only when the feature check passes during
            // construction; the list is not rebuilt afterwards.
            if (ControlValueSettingsAvailable)
            {
                ControlValueTypesList.Add(valueTypes.Where(x => x.EnumIndex == 4).FirstOrDefault());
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

        /// <summary>
        /// Casts the source, which throws InvalidCastException for another type. Selections are
        /// looked up by EnumIndex in this instance's own lists, so they point at this object's
        /// entries. When no entry matches, such as EnumIndex 4 not being offered here, null is
        /// stored and the getter falls back to the first entry.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            var par = (Iec61850ParameterAddressTuDouble)parameter;
            CtlModel = ListCtlModels.Where(c => c.EnumIndex == par.CtlModel.EnumIndex).FirstOrDefault();
            ControlValueType = ControlValueTypesList.Where(c => c.EnumIndex == par.ControlValueType.EnumIndex).FirstOrDefault();
            ControlValuePadding = par.ControlValuePadding;
            // ON and OFF are read through the source getters, so an EnumIndex 3 source copies 1
            // and 0 rather than its stored bytes.
            ControlValueOn = par.ControlValueOn;
            ControlValueOff = par.ControlValueOff;
            Ld = par.Ld;
            Object = par.Object;
            OrCat = par.OrCat;
            // OrIdent is refilled in place and the partial-digit flag is copied along with it, so
            // the hex text reads the same as in the source.
            OrIdent.Clear();
            OrIdent.AddRange(par.OrIdent);
            _orIdentPart = par._orIdentPart;
            Synchrocheck = par.Synchrocheck;
            Interlockcheck = par.Interlockcheck;
            Test = par.Test;
            CtlNum = par.CtlNum;
    }
    }

    /// <summary>
    /// Address type with ParameterType fixed to Ts and ParameterVis always true, plus a description
    /// and SMS choice lists.
    /// </summary>
    public class ParameterAddressTs : ParameterAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Ts;

        public override bool ParameterVis => true;

        private string _description;
        public virtual string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // Truncates to 30 characters, so a 35-character text keeps its first 30. A null
                // value throws on Length, and no change notification is raised.
                _description = (value.Length > 30) ? value.Substring(0, 30) : value;
            }
        }

        public virtual byte SmsGroupIndex { get; set; }
        public virtual List<string> ListSmsGroup { get; set; }
        public virtual byte SmsConditionIndex { get; set; }
        public virtual List<string> ListSmsCondition { get; set; }

        public ParameterAddressTs(string name, Device device, Encm3V5ViewModel viewModel) : base(name, ParameterTypeEnum.Ts, device, viewModel)
        {
            Description = string.Empty;
            // Display lists whose texts come from localized resources; the group list starts with
            // "-".
            ListSmsGroup = new List<string>() { "-", Localization.Telemechanics, Localization.Failure };
            ListSmsCondition = new List<string>()
            {
                Localization.SmsSendingNotSend,
                Localization.SmsSendingOnEnabled,
                Localization.SmsSendingOnDisabled,
                Localization.SmsSendingOnChanged,
            };
        }
        
        public override void CopySpecific(ParameterAddress parameter)
        {
            // Runs the base copy first and then copies the description, which passes through the
            // 30-character limit again.
            base.CopySpecific(parameter);
            var par = (ParameterAddressTs)parameter;
            this.Description = par.Description;
        }
    }
}
