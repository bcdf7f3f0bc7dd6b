/*
 * Models one Modbus request of Ts or Ti kind that owns a list of parameter address entries on a
 * device. The count setter caps all entries of one base type on the device at 64. It resizes
 * ParametersList, refreshes the device and rebuilds its request context menu. Entry names come
 * from StartAddress together with the read command and register width. A Ts request read from
 * registers packs 16 bits per register, and a double-width Ti request steps two registers per
 * entry. Each settings setter raises its change notifications and then renames all entries, so the
 * names follow the current settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class ModbusNewRequest : NotifyPropertyChanged
    {
        private Encm3V5ViewModel _viewModel;
        private ModbusNewDevice _device;


        private int _index;
        /// <summary>
        /// Shown 1-based: a stored _index of 0 reads as 1, and SetIndex raises the change for this
        /// property.
        /// </summary>
        public int Index
        {
            get { return this._index + 1; }
        }


        private ModbusNewRequestTypeEnum _type;
        public ModbusNewRequestTypeEnum Type
        {
            get { return this._type; }
        }

        /// <summary>
        /// Only Ts and Ti map here; any other value is treated as Ts.
        /// </summary>
        public ParameterTypeEnum BaseType
        {
            get
            {
                switch (Type)
                {
                    case ModbusNewRequestTypeEnum.Ts:
                        return ParameterTypeEnum.Ts;
                    case ModbusNewRequestTypeEnum.Ti:
                        return ParameterTypeEnum.Ti;
                    default:
                        return ParameterTypeEnum.Ts;
                }
            }
        }

        public bool IsDI
        {
            get { return BaseType == ParameterTypeEnum.Ts; }
        }

        public bool IsAI
        {
            get { return BaseType == ParameterTypeEnum.Ti; }
        }




        public string Name
        {
            get
            {
                switch (Type)
                {
                    case ModbusNewRequestTypeEnum.Ts:   return Localization.Ts;
                    case ModbusNewRequestTypeEnum.Ti:   return Localization.Ti;
                    default: return Localization.Ts;
                }
            }
        }





        private byte _parametersCount = 0;
        /// <summary>
        /// The getter reports at least 1, so when no room is left and 0 is stored, the request
        /// still reads as 1 and keeps one entry in its list.
        /// </summary>
        public byte ParametersCount
        {
            get
            {
                int num = _parametersCount >= 1 ? _parametersCount : 1;
                return (byte)num;
            }
            set
            {
                // The limit is 64 per base type across the whole device. num is the count of
                // same-type parameters on the device minus this request's old count, so other
                // requests holding 60 Ti cap this one at 4. It subtracts the entries actually held
                // in ParametersList, so a stored 0 reported as 1 subtracts 1, and only once this
                // request is in RequestList, as before that its entries are not counted.
                byte param = value > 64 ? (byte)64 : value;
                int num = _device.Parameters
                                 .Where(x => x.ParameterType == BaseType)
                                 .Count() - (_device.RequestList.Contains(this) ? ParametersList.Count : 0);
                _parametersCount = param;
                if (num + param > 64)
                {
                    // If num is 64 or above, nothing is left and the count is 0.
                    _parametersCount = (byte)Math.Max(0, 64 - num);
                }
                // The list is resized and the device refreshed before the context menu is rebuilt.
                UpdateParametersCount();
                _device.UpdateRequestContextMenu();
            }
        }




        public virtual string ParametersCountString
        {
            get
            {
                return ParametersCount.ToString();
            }
            set
            {
                // The ParametersCount setter has already resized the list, so this second
                // UpdateParametersCount finds it at size and only repeats the device refresh and
                // notifications.
                ParametersCount = InputValueValidator.ConvertToByteValid(value, ParametersCount);
                UpdateParametersCount();
            }
        }







        /// <summary>
        /// Resizes ParametersList to the reported count (at least 1), then lets the device rebuild
        /// its parameters before both count properties are raised.
        /// </summary>
        public void UpdateParametersCount()
        {
            byte numParams = 0;
            foreach (ModbusNewRequest request in _device.RequestList) numParams += request.ParametersCount;

            UpdateDynamicParametersWithoutUpdate(ParametersList, ParametersCount, Type, BaseType);

            _device.UpdateParameters();
            OnPropertyChanged("ParametersCount");
            OnPropertyChanged("ParametersCountString");
        }




        /// <summary>
        /// In the plain case StartAddress + index is shown in decimal and uppercase hex, each
        /// padded to two digits; StartAddress 1 and index 9 give Name followed by " 10 (0x0A)".
        /// </summary>
        public string GetParameterName(int index)
        {
            var decimalAddress = (this.StartAddress + index).ToString().PadLeft(2, '0');
            var hexAddress = string.Format("0x{0}", Convert.ToString(this.StartAddress + index, 16).PadLeft(2, '0').ToUpper());
            var result = Name + " " + decimalAddress + " (" + hexAddress + ")";

            if (BaseType == ParameterTypeEnum.Ts)
            {
                // Values 2 and 3 are the register reads (03 and 04 in SendCommandTsList), so 16 Ts
                // entries share one register; StartAddress 1 and index 17 give register 1 + 17 /
                // 16 = 2 and bit 17 % 16 = 1, shown as " 02 (0x02) 01".
                if (SendCommandTs == 2 || SendCommandTs == 3)
                {
                    decimalAddress = (this.StartAddress + index / 16).ToString().PadLeft(2, '0');
                    hexAddress = "0x" + Convert.ToString(this.StartAddress + index / 16, 16).PadLeft(2, '0').ToUpper();
                    var bitNumber = (index % 16).ToString().PadLeft(2, '0');
                    result = Name + " " + decimalAddress + " (" + hexAddress + ") " + bitNumber;
                }
            }

            if (BaseType == ParameterTypeEnum.Ti)
            {
                // Value 1 is the double item of DoubleRegisterTiList, so each entry spans two
                // registers; StartAddress 1 and index 3 give 1 + 3 * 2 = 7, shown as " 07 (0x07)".
                if (DoubleRegisterTi == 1)
                {
                    decimalAddress = (this.StartAddress + index * 2).ToString().PadLeft(2, '0');
                    hexAddress = "0x" + Convert.ToString(this.StartAddress + index * 2, 16).PadLeft(2, '0').ToUpper();
                    result = Name + " " + decimalAddress + " (" + hexAddress + ")";
                }
            }

            return result;
        }









        /// <summary>
        /// Grows or trims List to num entries without refreshing the device. New entries are named
        /// from their final position count + i, Ts entries are made as ParameterAddressTs, and each
        /// goes through the device's ParameterInit before being added.
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, ModbusNewRequestTypeEnum type, ParameterTypeEnum baseType)
        {
            int count = List.Count;
            if (num > count)
            {
                int newCount = num - count;
                for (int i = 0; i < newCount; i++)
                {
                    var name = GetParameterName(i);

                    if (string.IsNullOrEmpty(name))
                    {
                        name = Name;
                    }

                    ParameterAddress parameter = new ParameterAddress(GetParameterName(count + i), baseType, _device, _viewModel);
                    if (baseType == ParameterTypeEnum.Ts)
                    {
                        parameter = new ParameterAddressTs(GetParameterName(count + i), _device, _viewModel);
                    }
                    _device.ParameterInit(parameter);
                    List.Add(parameter);
                }
            }
            else
            {
                if (num < count)
                {
                    int deletedCount = count - num;
                    // Each pass removes at index num, so the tail shifts down and is taken off in
                    // order; with 5 entries and num 2, index 2 is removed three times, leaving the
                    // first two.
                    for (int i = 0; i < deletedCount; i++)
                    {
                        if ((count - deletedCount) < List.Count)
                        {
                            List.RemoveAt(count - deletedCount);
                        }
                        else
                        {
                            List.RemoveAt(List.Count - 1);
                        }
                    }
                }
            }
        }



        private ushort _startAddress = 0;
        public ushort StartAddress 
        {
            get
            {
                return _startAddress;
            }
            // Every set renames all existing entries through UpdateStartAddress.
            set
            {
                _startAddress = value;
                UpdateStartAddress();
            }
        }

        




        public virtual string StartAddressString
        {
            get
            {
                return StartAddress.ToString();
            }
            set
            {
                StartAddress = InputValueValidator.ConvertToUint16Valid(value, StartAddress);
            }
        }






        public void UpdateStartAddress()
        {
            OnPropertyChanged("StartAddress");
            OnPropertyChanged("StartAddressString");
            UpdateParametersName();
        }





        public string SendCommandTiDescription
        {
            get { return Localization.Source; }
        }
        public string SendCommandTiToolTip
        {
            get
            {
                // SendCommandTi is an index into SendCommandTiList, where 0 is the 03
                // holding-register read; any other value shows the input-register text.
                return SendCommandTi == 0 ? Localization.ModbusCommandReadHoldingRegisters : Localization.ModbusCommandReadInputRegisters;
            }
        }


        public List<string> SendCommandTiList { get; set; }

        private byte _sendCommandTi;
        public byte SendCommandTi 
        {
            get
            {
                return _sendCommandTi;
            }
            // Setting it renames all entries, even though the Ti name built in GetParameterName
            // reads only DoubleRegisterTi.
            set
            {
                _sendCommandTi = value;
                UpdateSendCommandTi();
            }
        }



        public void UpdateSendCommandTi()
        {
            OnPropertyChanged("SendCommandTi");
            OnPropertyChanged("SendCommandTiToolTip");
            UpdateParametersName();
        }



        public string SendCommandTsDescription
        {
            get { return Localization.Source; }
        }
        public string SendCommandTsToolTip
        {
            get
            {
                // Values 0 to 3 match the four SendCommandTsList items, commands 01 to 04;
                // anything else gives an empty tooltip.
                switch (SendCommandTs)
                {
                    case 0: return Localization.ModbusCommandReadCoilStatus;
                    case 1: return Localization.ModbusCommandReadDiscreteInputs;
                    case 2: return Localization.ModbusCommandReadHoldingRegisters;
                    case 3: return Localization.ModbusCommandReadInputRegisters;
                    default: return "";
                }
            }
        }


        public List<string> SendCommandTsList { get; set; }


        private byte _sendCommandTs;
        public byte SendCommandTs 
        {
            get
            {
                return _sendCommandTs;
            }
            // Setting it renames all entries, since values 2 and 3 switch Ts names to the
            // register-and-bit form.
            set
            {
                _sendCommandTs = value;
                UpdateSendCommandTs();
            }
        }



        public void UpdateSendCommandTs()
        {
            OnPropertyChanged("SendCommandTs");
            OnPropertyChanged("SendCommandTsToolTip");
            UpdateParametersName();
        }



        public string DoubleRegisterTiDescription
        {
            get { return Localization.RegisterType; }
        }
        public string DoubleRegisterTiToolTip
        {
            get
            {
                return DoubleRegisterTi == 0 ? Localization.ModbusRegisterSingleType : Localization.ModbusRegisterDoubleType;
            }
        }


        public List<string> DoubleRegisterTiList { get; set; }

        private byte _doubleRegisterTi;
        /// <summary>
        /// An index into DoubleRegisterTiList (0 single, 1 double); it also chooses which
        /// register-order list RegisterOrderTiList returns.
        /// </summary>
        public byte DoubleRegisterTi 
        {
            get
            {
                return _doubleRegisterTi;
            }
            set
            {
                _doubleRegisterTi = value;
                UpdateDoubleRegisterTi();
            }
        }



        /// <summary>
        /// The order list and RegisterOrderTi are raised as well, because a width change swaps the
        /// list and can change the clamped RegisterOrderTi reading.
        /// </summary>
        public void UpdateDoubleRegisterTi()
        {
            OnPropertyChanged("DoubleRegisterTi");
            OnPropertyChanged("DoubleRegisterTiToolTip");
            OnPropertyChanged("RegisterOrderTiList");
            OnPropertyChanged("RegisterOrderTi");
            UpdateParametersName();
        }





        public string RegisterOrderTiDescription
        {
            get { return Localization.ModbusDoubleRegisterOrderDescription; }
        }
        public string RegisterOrderTiToolTip
        {
            get
            {
                // The index comes from the clamped RegisterOrderTi getter, so it stays within the
                // list that is current for the chosen width.
                return String.Format("{0} - {1}", Localization.ModbusDoubleRegisterOrderDescription, RegisterOrderTiList[RegisterOrderTi]);
            }
        }


        public List<string> RegisterSingleOrderTiList { get; set; }
        public List<string> RegisterDoubleOrderTiList { get; set; }
        /// <summary>
        /// Single width offers two orders and double width four, so the valid range of
        /// RegisterOrderTi depends on DoubleRegisterTi.
        /// </summary>
        public List<string> RegisterOrderTiList
        {
            get
            {
                return DoubleRegisterTi == 0 ? RegisterSingleOrderTiList : RegisterDoubleOrderTiList;
            }
        }

        private byte _registerOrderTi = 0;
        public byte RegisterOrderTi 
        {
            get
            {
                // Reads are clamped to the last item of the current list while the stored value is
                // kept; a stored 3 (1-2-3-4) reads as 1 (1-2) under single width, and as 3 again
                // once double width is set.
                return _registerOrderTi >= RegisterOrderTiList.Count ? (byte)(RegisterOrderTiList.Count - 1) : _registerOrderTi;
            }
            set
            {
                _registerOrderTi = value;
                UpdateRegisterOrderTi();
            }
        }


        public void UpdateRegisterOrderTi()
        {
            OnPropertyChanged("RegisterOrderTi");
            OnPropertyChanged("RegisterOrderTiToolTip");
            UpdateParametersName();
        }




        public List<ParameterAddress> ParametersList { get; set; }

        /// <summary>
        /// The option lists are built before any setter runs, and ParametersList before
        /// StartAddress, whose setter renames its entries. ParametersCount = 1 comes last, so the
        /// first entry is named from start address 1.
        /// </summary>
        public ModbusNewRequest(int index, ModbusNewRequestTypeEnum type, ModbusNewDevice device, Encm3V5ViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;

            _type = type;

            SendCommandTiList = new List<string>
            {
                "03 " + Localization.ModbusHoldingRegisters,
                "04 " + Localization.InputRegisters,
            };

            SendCommandTsList = new List<string>
            {
                "01 " + Localization.FlagsRegisters,
                "02 " + Localization.DiscreteInput,
                "03 " + Localization.ModbusHoldingRegisters,
                "04 " + Localization.InputRegisters,
            };

            DoubleRegisterTiList = new List<string>
            {
                Localization.ModbusRegisterSingleType,
                Localization.ModbusRegisterDoubleType,
            };

            RegisterDoubleOrderTiList = new List<string>
            {
                "4-3-2-1",
                "3-4-1-2",
                "2-1-4-3",
                "1-2-3-4",
            };

            RegisterSingleOrderTiList = new List<string>
            {
                "2-1",
                "1-2",
            };

            ParametersList = new List<ParameterAddress>();

            StartAddress = 1;
            ParametersCount = 1;
        }

        public void UpdateParametersName()
        {
            for (int i = 0; i < ParametersList.Count; i++)
            {
                ParametersList[i].SetAddressName(GetParameterName(i));
                ParametersList[i].UpdateAddressName();
            }
        }

        public void SetIndex(int index)
        {
            this._index = index;
            OnPropertyChanged("Index");
        }

        /// <summary>
        /// The count is copied first so that each following setter renames every entry, including
        /// new ones. DoubleRegisterTi is copied before RegisterOrderTi, so the order index lands on
        /// the list matching the copied width.
        /// </summary>
        public void Copy(ModbusNewRequest request)
        {
            ParametersCount = request.ParametersCount;
            StartAddress = request.StartAddress;
            SendCommandTi = request.SendCommandTi;
            SendCommandTs = request.SendCommandTs;
            DoubleRegisterTi = request.DoubleRegisterTi;
            RegisterOrderTi = request.RegisterOrderTi;
        }
    }
}
