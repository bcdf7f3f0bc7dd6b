/*
 * Exposes a Modbus-polled device to the WPF editor. It stores three 16-bit start addresses for Ti,
 * Ts and Tu inside the inherited Password byte array: bytes 0–1 hold Ti, 2–3 hold Ts and 4–5 hold
 * Tu. The Ti and Ts pairs are byte-swapped when the viewmodel's big-endian feature is on, while
 * the Tu pair is always in host order. Each numeric setter writes its bytes, has the parameters of
 * the matching type recompute their names, and raises notifications for both the number and its
 * text form, which the edit boxes bind through the *String properties. The Tu options (type, mode,
 * addressing order) live in private fields, and changing type or order refreshes the address names
 * of every Tu parameter.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class ModbusDevice : Device
    {
        /// <summary>
        /// Fixed identity for this device: both getters ignore all state and return the Modbus
        /// device type and protocol.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.ModbusIed; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }

        /// <summary>
        /// Returned unconditionally, so the additional-parameters and Modbus panels are shown for
        /// every ModbusDevice.
        /// </summary>
        public override Visibility AdditionalParametersVisibility { get { return Visibility.Visible; } }
        public override Visibility ModbusVisibility { get { return Visibility.Visible; } }

        #region StartAdrTs

        public override Visibility ModbusStartAdrTsVisibility { get { return Visibility.Visible; } }
        public string StartAdrTsDescription { get { return Localization.StartAddress; } }
        public string StartAdrTsToolTip { get { return StartAdrTsDescription; } }
        /// <summary>
        /// The Ts start address, kept in Password[2..3]. Example with the big-endian feature on, on
        /// a little-endian host: setting 4660 (0x1234) makes GetBytes give [0x34,0x12], which is
        /// reversed to [0x12,0x34], so Password[2]=0x12 and Password[3]=0x34. The getter takes
        /// [0x12,0x34], reverses it back to [0x34,0x12], and BitConverter returns 4660 again.
        /// </summary>
        public UInt16 StartAdrTs
        {
            get
            {
                // Take and ToList copy the two bytes into a new list, so the Reverse below does
                // not reorder Password itself.
                var list = Password.Skip(2).Take(2).ToList();
                
                // The getter and the setter run the same feature check. If its result changes
                // between a write and a read, the stored pair is read in the other order, so
                // 0x1234 would come back as 0x3412.
                if (EnkmV2Features.DeviceModbusIedIsBigEndianStartAddressTsAndTi(_viewModel))
                {
                    list.Reverse();
                }

                return BitConverter.ToUInt16(list.ToArray(), 0);
            }
            set
            {
                var list = BitConverter.GetBytes(value).ToList();

                if (EnkmV2Features.DeviceModbusIedIsBigEndianStartAddressTsAndTi(_viewModel))
                {
                    list.Reverse();
                }

                // Only these two bytes change; the Ti pair at 0–1 and the Tu pair at 4–5 share the
                // array and keep their values.
                Password[2] = list[0];
                Password[3] = list[1];                

                // Each Ts entry recomputes its name once the new bytes are stored. ToList is
                // needed because ForEach is a List method.
                Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ts).ToList().ForEach(c => { c.UpdateName(); });

                // Both the number and its text form are announced, so bindings to either one
                // refresh.
                OnPropertyChanged("StartAdrTs");
                OnPropertyChanged("StartAdrTsString");
            }
        }
        /// <summary>
        /// Text form for the edit box. The setter hands the text and the current address to
        /// InputValueValidator and stores the returned value through StartAdrTs, which also runs
        /// the name refresh.
        /// </summary>
        public string StartAdrTsString
        {
            get { return StartAdrTs.ToString(); }
            set 
            { 
                StartAdrTs = InputValueValidator.ConvertToUint16Valid(value, StartAdrTs); 
                OnPropertyChanged("StartAdrTsString");
            }
        }

        #endregion StartAdrTs

        #region StartAdrTi

        public override Visibility ModbusStartAdrTiVisibility { get { return Visibility.Visible; } }
        public string StartAdrTiDescription { get { return Localization.StartAddressTi; } }
        public string StartAdrTiToolTip { get { return StartAdrTiDescription; } }
        /// <summary>
        /// The Ti start address, kept in Password[0..1], with the same optional byte swap as
        /// StartAdrTs.
        /// </summary>
        public UInt16 StartAdrTi
        {
            get
            {
                // Take(2) from the front, because the Ti pair comes before the Ts pair in
                // Password.
                var list = Password.Take(2).ToList();

                if (EnkmV2Features.DeviceModbusIedIsBigEndianStartAddressTsAndTi(_viewModel))
                {
                    list.Reverse();
                }

                return BitConverter.ToUInt16(list.ToArray(), 0);
            }
            set
            {
                var list = BitConverter.GetBytes(value).ToList();

                if (EnkmV2Features.DeviceModbusIedIsBigEndianStartAddressTsAndTi(_viewModel))
                {
                    list.Reverse();
                }

                Password[0] = list[0];
                Password[1] = list[1];

                // Only Ti entry names are recomputed; Ts and Tu entries keep theirs.
                Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ti).ToList().ForEach(c => { c.UpdateName(); });

                OnPropertyChanged("StartAdrTi");
                OnPropertyChanged("StartAdrTiString");
            }
        }

        public string StartAdrTiString
        {
            get { return StartAdrTi.ToString(); }
            set 
            { 
                StartAdrTi = InputValueValidator.ConvertToUint16Valid(value, StartAdrTi);
                OnPropertyChanged("StartAdrTiString");
            }
        }

        #endregion StartAdrTi

        #region StartAdrTu

        /// <summary>
        /// Unlike the Ts and Ti fields, which are always visible, this field's visibility follows
        /// the viewmodel's Tu-settings feature.
        /// </summary>
        public Visibility ModbusStartAdrTuVisibility { get { return EnkmV2Features.DeviceModbusIedTuSettingsVisibility(_viewModel); } }
        public string StartAdrTuDescription { get { return Localization.StartAddressTu; } }
        public string StartAdrTuToolTip { get { return StartAdrTuDescription; } }
        public UInt16 StartAdrTu
        {
            get
            {
                // There is no big-endian check here: the Tu pair is read, and written below, in
                // host byte order. For example, 300 (0x012C) on a little-endian host is stored as
                // [0x2C,0x01].
                return BitConverter.ToUInt16(Password.Skip(4).Take(2).ToArray(), 0);
            }
            set
            {
                var list = BitConverter.GetBytes(value).ToList();

                Password[4] = list[0];
                Password[5] = list[1];

                Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Tu).ToList().ForEach(c => { c.UpdateName(); });

                OnPropertyChanged("StartAdrTu");
                OnPropertyChanged("StartAdrTuString"); 
            }
        }
        public string StartAdrTuString
        {
            get { return StartAdrTu.ToString(); }
            set 
            { 
                StartAdrTu = InputValueValidator.ConvertToUint16Valid(value, StartAdrTu);
                OnPropertyChanged("StartAdrTuString");
            }
        }

        #endregion StartAdrTu

        #region TuType

        /// <summary>
        /// Uses the same feature call as ModbusStartAdrTuVisibility. UpdateVersion raises a change
        /// for this property name.
        /// </summary>
        public Visibility ModbusTuSettingsVisibility { get { return EnkmV2Features.DeviceModbusIedTuSettingsVisibility(_viewModel); } }

        public string TuTypeDescription { get { return Localization.ModbusTuTypePropertyDescription; } }
        public string TuTypeToolTip { get { return TuTypeDescription; } }
        /// <summary>
        /// Filled in the constructor with the one-address label at position 0 and the two-address
        /// label at position 1.
        /// </summary>
        public ObservableCollection<string> TuTypeList { get; set; }
        byte _tuType;
        /// <summary>
        /// Every assignment, even of an unchanged value, runs UpdateTuType.
        /// </summary>
        public byte TuType
        {
            get
            {
                return _tuType;
            }
            set
            {
                _tuType = value;
                UpdateTuType();
            }
        }
        void UpdateTuType()
        {
            OnPropertyChanged("TuType");

            // The mode and order fields depend on TuType, so their visibilities are re-announced
            // along with it.
            OnPropertyChanged("ModbusTuModeVisibility");
            OnPropertyChanged("ModbusTuInverseVisibility");

            // Every Tu parameter recomputes its address name after the type changes.
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
        }

        #endregion TuType

        #region TuMode

        public string TuModeDescription { get { return Localization.WithReturnState; } }
        public string TuModeToolTip { get { return TuModeDescription; } }
        /// <summary>
        /// Visible only when TuType is 1; 0 and any value above 1 collapse it.
        /// </summary>
        public Visibility ModbusTuModeVisibility { get { return (TuType == 1 ? Visibility.Visible : Visibility.Collapsed); } }
        bool _tuMode;
        /// <summary>
        /// A plain flag with a notification: unlike TuType and TuInverse, setting it triggers no
        /// parameter refresh.
        /// </summary>
        public bool TuMode
        {
            get
            {
                return _tuMode;
            }
            set
            {
                _tuMode = value;

                OnPropertyChanged("TuMode");
            }
        }
        #endregion TuMode

        #region TuInverse

        public string TuInverseDescription { get { return Localization.AddressingOrder; } }
        public string TuInverseToolTip { get { return TuInverseDescription; } }
        public Visibility ModbusTuInverseVisibility { get { return (TuType == 1 ? Visibility.Visible : Visibility.Collapsed); } }
        /// <summary>
        /// Filled in the constructor with OFF/ON at position 0 and ON/OFF at position 1.
        /// </summary>
        public ObservableCollection<string> TuInverseList { get; set; }
        byte _tuInverse;
        public byte TuInverse
        {
            get
            {
                return _tuInverse;
            }
            set
            {
                _tuInverse = value;
                UpdateTuInverse();
            }
        }
        void UpdateTuInverse()
        {
            OnPropertyChanged("TuInverse");            

            // Does the same Tu address-name refresh as UpdateTuType, without the visibility
            // notifications, because those visibilities depend only on TuType.
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
        }
        #endregion TuInverse

        /// <summary>
        /// Builds the two option lists, then the fixed parameter list, and only then calls Init, so
        /// Parameters is already assigned when Init runs.
        /// </summary>
        public ModbusDevice(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            TuTypeList = new ObservableCollection<string>();
            TuTypeList.Add(Localization.AtOneAddress);
            TuTypeList.Add(Localization.AtTwoAddress);

            TuInverseList = new ObservableCollection<string>();
            TuInverseList.Add("OFF/ON");
            TuInverseList.Add("ON/OFF");

            // List order: unnamed Ti entries, then unnamed Ts entries, then a named Ts state
            // entry, then four Tu entries labelled 01 to 04. The unnamed Ti and Ts entries get
            // their names through the UpdateName calls in the start-address setters.
            Parameters = new ObservableCollection<ParameterAddress>
            {
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ti, this, viewModel),

               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),
               new ParameterAddress(string.Format(""), ParameterTypeEnum.Ts, this, viewModel),

               new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, viewModel),

               new ParameterAddress(string.Format("{0} 01", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel),
               new ParameterAddress(string.Format("{0} 02", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel),
               new ParameterAddress(string.Format("{0} 03", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel),
               new ParameterAddress(string.Format("{0} 04", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel)
            };

            Init();           
        }

        /// <summary>
        /// On a version change, only the Tu-settings visibility is re-announced.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("ModbusTuSettingsVisibility");            
        }

        /// <summary>
        /// Re-runs Init on the existing Parameters list without rebuilding the list.
        /// </summary>
        public override void UpdateParameters()
        {
            Init();
        }

        /// <summary>
        /// The cast throws InvalidCastException when device is not a ModbusDevice. The values go
        /// through the property setters, so each copy raises notifications, and TuType and
        /// TuInverse also refresh Tu address names. The start addresses are not copied here.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var d = (ModbusDevice) device;

            TuType = d.TuType;
            TuMode = d.TuMode;
            TuInverse = d.TuInverse;
        }
    }
}
