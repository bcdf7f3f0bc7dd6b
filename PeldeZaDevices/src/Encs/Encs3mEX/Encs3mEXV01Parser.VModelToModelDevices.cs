/*
 * Builds the model's device header list from the view model's ordinary and reserve devices.
 * VModelToModelDevices rebuilds the list: each ordinary device gets its main settings and a
 * backed-by marker, and each reserve device is filled from the device it backs and then partly
 * overwritten with its own port, address, poll flag, IP and link. VModelToModelDeviceMain creates
 * a fresh port object first and then runs the shared sub-steps in a fixed order, so the
 * per-protocol methods that write into heading_device.port need that object to exist already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser: Encs3mEXParser
    {
        public virtual void VModelToModelDeviceNumParameters(Theading_device heading_device, Device device, Device mainDevice)
        {
            // Counts only parameters marked as used. Counts above 65535 wrap when cast to ushort.
            heading_device.num_TC = (ushort)mainDevice.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.Ts)
                .Where(p => p.IsUse == true)
                .ToList().Count;
            // The TsOprosa count is stored one lower than the number of used parameters, so 3 used
            // entries are written as 2.
            heading_device.num_TCoprosa = (ushort)mainDevice.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa)
                .Where(p => p.IsUse == true)
                .ToList().Count;
            // Keeps zero at zero, since subtracting one from 0 and casting to ushort would wrap to
            // 65535.
            if (heading_device.num_TCoprosa == 0)
            {
                heading_device.num_TCoprosa = 0;
            }
            else
            {
                heading_device.num_TCoprosa = (ushort)(heading_device.num_TCoprosa - 1);
            }
            heading_device.num_TI = (ushort)mainDevice.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.Ti)
                .Where(p => p.IsUse == true)
                .ToList().Count;
            heading_device.num_TU = (ushort)mainDevice.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.Tu)
                .Where(p => p.IsUse == true)
                .ToList().Count;
        }

        /// <summary>
        /// Reuses an existing EthernetDevice but always replaces its IP with a new object holding
        /// the string form, so device.IP must be non-null.
        /// </summary>
        public virtual void VModelToModelDeviceIP(Theading_device heading_device, Device device)
        {
            if (heading_device.EthernetDevice == null)
            {
                heading_device.EthernetDevice = new TEthernetDevice();
            }
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;
        }
        /// <summary>
        /// Always writes exactly 8 password entries: a 5-byte password gives its 5 bytes plus 3
        /// zeros, and a 10-byte one keeps only the first 8. heading_device.password must already
        /// exist because it is cleared in place.
        /// </summary>
        public virtual void VModelToModelDevicePassword(Theading_device heading_device, Device device)
        {
            heading_device.password.Clear();
            for (int i = 0; i < 8; i++)
            {
                if (i < device.Password.Count)
                {
                    heading_device.password.Add(device.Password[i]);
                }
                else
                {
                    heading_device.password.Add(0);
                }
            }
        }
        /// <summary>
        /// Unlike the counts, the select lists hold one entry for every Ts or Ti parameter of this
        /// device, used or not, in Parameters order. A Ts list of used, unused, used gives 1, 0, 1.
        /// </summary>
        public virtual void VModelToModelDeviceParameters(Theading_device heading_device, Device device)
        {
            // ТС
            List<ParameterAddress> list = device.Parameters
                .Where(c => c.ParameterType == ParameterTypeEnum.Ts)
                .ToList();
            heading_device.select_TC.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsUse == true)
                {
                    heading_device.select_TC.Add(1);
                }
                else
                {
                    heading_device.select_TC.Add(0);
                }
            }
            // ТИ
            List<ParameterAddress> listTi = device.Parameters
                .Where(c => c.ParameterType == ParameterTypeEnum.Ti)
                .ToList();
            heading_device.select_TI.Clear();
            for (int i = 0; i < listTi.Count; i++)
            {
                if (listTi[i].IsUse == true)
                {
                    heading_device.select_TI.Add(1);
                }
                else
                {
                    heading_device.select_TI.Add(0);
                }
            }
        }

        /// <summary>
        /// Replaces any earlier GooseSubscriber, so it must run before the external parameter lists
        /// are attached to it.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriber(Theading_device heading_device, GooseDevice device)
        {
            heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.IedName = device.Ied;
            heading_device.GooseSubscriber.LogicalDeviceName = device.Ld;
            heading_device.GooseSubscriber.Name = device.GoCBName;
            heading_device.GooseSubscriber.DataSet = device.DataSet;
            heading_device.GooseSubscriber.GooseId = device.GoID;
            heading_device.GooseSubscriber.ConfRev = device.ConfRev;
            heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            // Takes bytes 4 and 5 of the destination MAC, its last two if it has 6 bytes, in the
            // machine's byte order. A MAC shorter than 6 bytes makes BitConverter throw.
            heading_device.GooseSubscriber.DstAddress.Addr = BitConverter.ToUInt16((device.DstAddressAddr.MAC).ToArray(), 4);
            heading_device.GooseSubscriber.DstAddress.VLAN = device.DstAddressVLAN;
            // Adds the priority into the top three bits of the 16-bit VLAN word, assuming the VLAN
            // id fits in the low 13 bits. VLAN 5 with priority 4 gives 5 + 32768 = 32773.
            heading_device.GooseSubscriber.DstAddress.VLAN += (ushort)(device.DstAddressPriority << 13);
            heading_device.GooseSubscriber.DstAddress.APPID = device.DstAddressAPPID;
            // The subscriber flags are written as bytes through Convert.ToByte.
            heading_device.GooseSubscriber.ignorVLAN = Convert.ToByte(device.IgnoreVlan);
            heading_device.GooseSubscriber.useSrcAddr = Convert.ToByte(device.UseSrcAddr);
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr();
            heading_device.GooseSubscriber.SrcAddr.MACstring = device.SrcAddr.MACstring;

            heading_device.GooseSubscriber.enableTestMode = Convert.ToByte(device.EnableTestMode);
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(device.CheckTime);
            heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.CheckTest);
        }

        /// <summary>
        /// Handles the structure, stVal, q and t parts alike: an enabled part copies its data set
        /// index and path, and a disabled one gets index 255 and an empty path.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriberExternalParameter(GooseSubscriberParameterAddress ExtDI, TExternalParameter ExternalDI)
        {
            ExternalDI.Id = ExtDI.Id.EnumIndex;
            if (ExtDI.StructureDataSetIndexEnable)
            {
                ExternalDI.Structure_DataSetParameterIndex = ExtDI.StructureDataSetIndex;
                ExternalDI.ObjectPath = ExtDI.ObjectPath;
            } 
            else
            {
                ExternalDI.Structure_DataSetParameterIndex = 255;
                ExternalDI.ObjectPath = string.Empty;
            }
            if (ExtDI.StValDataSetIndexEnable)
            {
                ExternalDI.StVal_DataSetParameterIndex = ExtDI.StValDataSetIndex;
                ExternalDI.ValuePath = ExtDI.ValuePath;
            }
            else
            {
                ExternalDI.StVal_DataSetParameterIndex = 255;
                ExternalDI.ValuePath = string.Empty;
            }
            if (ExtDI.qDataSetIndexEnable)
            {
                ExternalDI.q_DataSetParameterIndex = ExtDI.qDataSetIndex;
                ExternalDI.QualityPath = ExtDI.QualityPath;
            }
            else
            {
                ExternalDI.q_DataSetParameterIndex = 255;
                ExternalDI.QualityPath = string.Empty;
            }
            if (ExtDI.tDataSetIndexEnable)
            {
                ExternalDI.t_DataSetParameterIndex = ExtDI.tDataSetIndex;
                ExternalDI.TimePath = ExtDI.TimePath;
            }
            else
            {
                ExternalDI.t_DataSetParameterIndex = 255;
                ExternalDI.TimePath = string.Empty;
            }
        }

        /// <summary>
        /// Does nothing unless VModelToModelDeviceGooseSubscriber has run first, because it
        /// attaches its lists to the subscriber that call creates.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriberExternalParameters(Theading_device heading_device, GooseDevice device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                return;
            }
            //ДИ
            heading_device.GooseSubscriber.ExternalDI = new List<TExternalParameter>();
            // Only used parameters get an entry, so ExternalDI lines up with the used Ts
            // parameters, not with select_TC.
            List<ParameterAddress> listDI = device.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.Ts)
                .Where(p => p.IsUse == true)
                .ToList();
            for (int i = 0; i < listDI.Count; i++)
            {
                // Each used Ts or Ti parameter of a GOOSE device must be a
                // GooseSubscriberParameterAddress, or this cast throws InvalidCastException.
                GooseSubscriberParameterAddress tekDI = (GooseSubscriberParameterAddress)listDI[i];
                TExternalParameter ExternalDI = new TExternalParameter();
                VModelToModelDeviceGooseSubscriberExternalParameter(tekDI, ExternalDI);
                heading_device.GooseSubscriber.ExternalDI.Add(ExternalDI);
            }
            heading_device.GooseSubscriber.ExternalAI = new List<TExternalParameter>();
            List<ParameterAddress> listAI = device.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.Ti)
                .Where(p => p.IsUse == true)
                .ToList();
            for (int i = 0; i < listAI.Count; i++)
            {
                GooseSubscriberParameterAddress tekAI = (GooseSubscriberParameterAddress)listAI[i];
                TExternalParameter ExternalAI = new TExternalParameter();
                VModelToModelDeviceGooseSubscriberExternalParameter(tekAI, ExternalAI);
                heading_device.GooseSubscriber.ExternalAI.Add(ExternalAI);
            }
        }
        public virtual void VModelToModelDeviceModbusIed(Theading_device heading_device, ModbusDevice device)
        {            
            // nothing to do
        }

        /// <summary>
        /// The A1800 sync mode is stored in the port's ignorVLAN field.
        /// </summary>
        public virtual void VModelToModelDeviceA1800(Theading_device heading_device, A1800Device device)
        {
            heading_device.port.ignorVLAN = Convert.ToByte(device.A1800SynchMode);
        }

        public virtual void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
        {
            heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
            // Stores the group number one lower, so group 1 becomes 0. A result outside 0–255,
            // such as group 0 giving -1, makes Convert.ToByte throw OverflowException.
            heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);
        }

        public virtual void VModelToModelDeviceSirius(Theading_device heading_device, SiriusDevice device)
        {
            // The Sirius register order goes into the same ignorVLAN field that the A1800 branch
            // uses.
            heading_device.port.ignorVLAN = device.RegisterOrder;
        }



        /// <summary>
        /// Always writes 64 entries: the first ListAsduTs.Count hold the ASDU id and address, and
        /// the rest are default-constructed. num_ASDU12 keeps the real count cast to byte, and
        /// entries past the 64th are not written.
        /// </summary>
        public virtual void VModelToModelDeviceIec103AsduTsSetting(Iec103Device device, Theading_device heading_device)
        {
            if (heading_device.Iec103Device == null)
            {
                heading_device.Iec103Device = new TIec103Device();
            }
            heading_device.Iec103Device.asduTsSettings = new TASDU_103TC();
            heading_device.Iec103Device.asduTsSettings.zagolovok = 1380;
            heading_device.Iec103Device.asduTsSettings.identifikator = 5;
            heading_device.Iec103Device.asduTsSettings.num_ASDU12 = (byte)device.ListAsduTs.Count;
            heading_device.Iec103Device.asduTsSettings.Asdu12Entries = new List<TASDU_103_1_2>();
            for (int i = 0; i < 64; i++)
            {
                TASDU_103_1_2 asdu103_1_2 = new TASDU_103_1_2();
                if (i < device.ListAsduTs.Count)
                {
                    Iec103AsduTs ASDU = device.ListAsduTs[i];
                    asdu103_1_2.ASDU = ASDU.AsduId;
                    asdu103_1_2.Adr_element = ASDU.Address;
                }
                heading_device.Iec103Device.asduTsSettings.Asdu12Entries.Add(asdu103_1_2);
            }
        }

        /// <summary>
        /// Fills 64 entries like the Ts table. Each filled entry also carries a 64-byte mask
        /// marking which information bits its TIs use.
        /// </summary>
        public virtual void VModelToModelDeviceIec103AsduTiSetting(Iec103Device device, Theading_device heading_device)
        {
            if (heading_device.Iec103Device == null)
            {
                heading_device.Iec103Device = new TIec103Device();
            }
            heading_device.Iec103Device.asduTiSettings = new TASDU_103TI();
            heading_device.Iec103Device.asduTiSettings.zagolovok = 1380;
            heading_device.Iec103Device.asduTiSettings.identifikator = 5;
            heading_device.Iec103Device.asduTiSettings.num_ASDU39 = (byte)device.ListAsduTi.Count;
            heading_device.Iec103Device.asduTiSettings.Asdu39Entries = new List<TASDU_103_3_9>();
            for (int i = 0; i < 64; i++)
            {
                TASDU_103_3_9 asdu103_3_9 = new TASDU_103_3_9();
                if (i < device.ListAsduTi.Count)
                {
                    Iec103AsduTi ASDU = device.ListAsduTi[i];
                    asdu103_3_9.ASDU = ASDU.AsduId;
                    asdu103_3_9.num_TI = (byte)ASDU.ListTi.Count;
                    asdu103_3_9.Adr_element = ASDU.Address;
                    asdu103_3_9.Mask = new List<byte>();
                    for (int j = 0; j < 64; j++)
                    {
                        asdu103_3_9.Mask.Add(0);
                    }
                    for (int j = 0; j < ASDU.ListTi.Count; j++)
                    {
                        // Bit numbers are 1-based: TIs with bits 2 and 5 set Mask[1] and Mask[4],
                        // and num_TI is 2. Bit 0 or a bit above 64 makes the index throw
                        // ArgumentOutOfRangeException.
                        asdu103_3_9.Mask[ASDU.ListTi[j].Bit - 1] = 1;
                    }
                }
                heading_device.Iec103Device.asduTiSettings.Asdu39Entries.Add(asdu103_3_9);
            }
        }

        /// <summary>
        /// Both tables create Iec103Device if it is missing, so either call order leaves both
        /// settings in place.
        /// </summary>
        public virtual void VModelToModelDeviceIec103(Theading_device heading_device, Iec103Device device)
        {
            VModelToModelDeviceIec103AsduTsSetting(device, heading_device);
            VModelToModelDeviceIec103AsduTiSetting(device, heading_device);
        }

        /// <summary>
        /// Picks the protocol branch from device.Type, and the cast must match that type or it
        /// throws. The branches that write into heading_device.port need it to be non-null, as
        /// VModelToModelDeviceMain ensures.
        /// </summary>
        public virtual void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            } 
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }

            // Every type except Iec101Ied also gets the Ts/Ti select lists, including types with
            // no branch above.
            if (device.Type != TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }

        public virtual void VModelToModelDeviceMain(Theading_device heading_device, Device device)
        {
            // Creates the port object before any sub-step writes into it, so no port values carry
            // over from earlier calls.
            heading_device.port = new TDevice();

            // описание устройства
            VModelToModelDeviceDescription(heading_device, device );

            // порт устройства
            VModelToModelDevicePort(heading_device, device);

            // таймаут
            VModelToModelDeviceTimeoutAfterReceive(heading_device, device);

            // Запретить опрос
            VModelToModelDeviceDisablePoll(heading_device, device);

            // Применить к ведомому 101 протокол
            VModelToModelDeviceEnable101(heading_device, device);

            // синхронизация
            VModelToModelDeviceSynch(heading_device, device);

            // Applies the far-device mask setting.
            VModelToModelDeviceFarDeviceMaskOr(heading_device, device);

            // запретить опрос телесигнализации
            VModelToModelDeviceDisableTsOprosa(heading_device, device);

            // тип устройства
            VModelToModelDeviceType(heading_device, device);

            // адрес устройства
            VModelToModelDeviceIec101(heading_device, device);

            // резерв
            Device mainDevice = device;
            // mainDevice starts as the device itself and may be replaced through ref, so the start
            // addresses and counts below can come from another device.
            VModelToModelDeviceReserve(heading_device, device, ref mainDevice);

            // параметры устройства
            VModelToModelDeviceStartAdrParameters(heading_device, device, mainDevice);
            // A reserve device takes its parameter counts from the device it backs.
            VModelToModelDeviceNumParameters(heading_device, device, mainDevice);

            // IP
            VModelToModelDeviceIP(heading_device, device);

            // Password
            VModelToModelDevicePassword(heading_device, device);
        }

        /// <summary>
        /// Sets name_device to the 1-based position in ListDevices of this device when some reserve
        /// device backs it, and to 0 when none does. A backed device at index 2 gets 3.
        /// </summary>
        public virtual void VModelToModelDeviceReserved(Theading_device heading_device, Device device)
        {
            heading_device.name_device = 0;
            foreach (Device devReserve in _viewModel.Devices.ListReserveDevices)
            {
                if (devReserve.ReserveDevice == device)
                {
                    heading_device.name_device = (UInt16)(_viewModel.Devices.ListDevices.IndexOf(device) + 1);
                    break;
                }
            }
        }

        /// <summary>
        /// Overwrites the IP copied from the backed device only when the reserve's port index is 0.
        /// A null Port compares as not equal, so the backed device's IP stays.
        /// </summary>
        public virtual void VModelToModelDeviceReservingDeviceIP(Theading_device heading_device, Device device)
        {
            if (device.Port?.EnumIndex == 0)
            {
                VModelToModelDeviceIP(heading_device, device);
            }
        }

        /// <summary>
        /// Points the reserve entry at its backed device by 1-based position, so it matches that
        /// device's own name_device. A backed device missing from ListDevices gives IndexOf -1 and
        /// so 0.
        /// </summary>
        public virtual void VModelToModelDeviceReservingReserveDevice(Theading_device heading_device, Device device)
        {
            heading_device.name_device = (UInt16)(_viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) + 1);
        }

        /// <summary>
        /// With no backed device the header is left as constructed, but the caller still adds it to
        /// the list.
        /// </summary>
        public virtual void VModelToModelDeviceReserving(Theading_device heading_device, Device device)
        {
            if (device.ReserveDevice == null)
            {
                return;
            }

            // Fills everything from the backed device first, so the later calls overwrite only the
            // fields a reserve sets on its own.
            VModelToModelDeviceMain(heading_device, device.ReserveDevice);
            
            // порт устройства
            VModelToModelDevicePort(heading_device, device);

            // адрес устройства
            VModelToModelDeviceIec101Address(heading_device, device);

            // запретить опрос телесигнализации
            VModelToModelDeviceDisableTsOprosa(heading_device, device);

            #region резервное устройство

            // ip
            VModelToModelDeviceReservingDeviceIP(heading_device, device);

            // резервируемое устройство
            VModelToModelDeviceReservingReserveDevice(heading_device, device);

            #endregion

        }


        /// <summary>
        /// Replaces the whole header list on each call, adding ordinary devices first and reserve
        /// devices after them.
        /// </summary>
        public virtual void VModelToModelDevices()
        {
            _model.heading_devices = new List<Theading_device>();
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                // Devices whose type number exceeds the highest type supported by the current
                // settings version get no header.
                if ((byte) device.Type <= Encs3mEXConstants.max_support_type(_viewModel.SettingsVersion))
                {
                    Theading_device heading_device = new Theading_device();
                    VModelToModelDeviceMain(heading_device, device);
                    VModelToModelDeviceReserved(heading_device, device);
                    _model.heading_devices.Add(heading_device);
                }
            }
            foreach (Device device in _viewModel.Devices.ListReserveDevices)
            {
                if ((byte)device.Type <= Encs3mEXConstants.max_support_type(_viewModel.SettingsVersion))
                {
                    Theading_device heading_device = new Theading_device();
                    VModelToModelDeviceReserving(heading_device, device);
                    _model.heading_devices.Add(heading_device);
                }
            }
        }

    }
}
