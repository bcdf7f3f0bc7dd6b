/*
 * Converts the editor's device list into the configuration model's heading_devices records for the
 * V17 settings format, overriding several steps of the V16 parser it derives from.
 * VModelToModelDevices walks the main and reserve device lists. For each main device,
 * VModelToModelDeviceMain fills a fresh record through a fixed chain of steps, ending with a type
 * switch in VModelToModelDeviceSpecific. Several steps write into the same heading_device.password
 * byte array, so their order decides which bytes survive. The IEC 61850 helpers fill the shared
 * _model.Iec61850 sections and expect that object to exist already.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public partial class Encs3mV3V17Parser : Encs3mV3V16Parser
    {
        /// <summary>
        /// Stores a port number in the record. A SumInternal device gets the fixed number
        /// port_number(version) + 3, so if port_number returned 4 the port would be 7. Any other
        /// device gets the Index of its port within the interface list, or 0 when its port is not
        /// in that list.
        /// </summary>
        public override void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                heading_device.port.Port = (byte)(Encs3mV3Constants.port_number(_viewModel.SettingsVersion) + 2 + 1);
            }
            else
            {
                var ports = Encs3mV2Features.GetListDeviceInterfacePort(_viewModel, device);//Параметры интерфейса
                int idx = ports.IndexOf(device.Port);
                heading_device.port.Port = (byte)(idx >= 0 ? ports[idx].Index : 0);
            }
        }

        /// <summary>
        /// Replaces any previous tuning object. Over TCP every IEC 101 field length is forced to 1.
        /// Otherwise each configured length goes through Convert.ToByte, so it has to fit in a
        /// byte.
        /// </summary>
        public override void VModelToModelDeviceIec101LengthTuning(Theading_device heading_device, Device device)
        {
            heading_device.link_tuning.tuning = new Ttuning();

            heading_device.link_tuning.tuning.Len_of_chanel_adress = Convert.ToUInt16(device.IsTcpPort ? 1 : Convert.ToByte(device.LenChannelAddress));
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = Convert.ToUInt16(device.IsTcpPort ? 1 : Convert.ToByte(device.LenAsduAddress));
            heading_device.link_tuning.tuning.Len_of_COT = Convert.ToUInt16(device.IsTcpPort ? 1 : Convert.ToByte(device.LenCOT));
            heading_device.link_tuning.tuning.Len_of_element_adress = Convert.ToUInt16(device.IsTcpPort ? 1 : Convert.ToByte(device.LenElementAddress));
        }

        /// <summary>
        /// Creates the Ethernet block on first use but always replaces its IP object, copying only
        /// the address string.
        /// </summary>
        public virtual void VModelToModelDeviceEthernet(Theading_device heading_device, Device device)
        {
            if (heading_device.EthernetDevice == null)
                heading_device.EthernetDevice = new TEthernetDevice();

            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;

            heading_device.port.server = device.TcpRole;
            // Set to 1 for every device, whether or not IsEthernetPort holds.
            heading_device.port.overwrite_default_port = 1;
            heading_device.port.enableFastIP = Convert.ToByte(device.TcpFast);
            // The TCP port number goes into password[6] and password[7] as the first two bytes
            // BitConverter returns. That is low byte first on little-endian hardware, so port 502
            // gives 0xF6 then 0x01.
            if (device.IsEthernetPort)
            {
                heading_device.password[6] = BitConverter.GetBytes(device.TcpPort)[0];
                heading_device.password[7] = BitConverter.GetBytes(device.TcpPort)[1];
            }
        }

        /// <summary>
        /// Packs a T54 parameter into the password bytes: the coefficient from index 0, the first
        /// RTU address of the linked parameter from index 4 when one is set, and a two-bit mask at
        /// indices 6 and 7.
        /// </summary>
        public virtual void VModelToModelDeviceT54(Theading_device heading_device, T54Device device)
        {
            T54DeviceParameterAddressTi param = device.Parameter;

            byte[] bCoefficient = BitConverter.GetBytes(param.Coefficient);
            for (int i = 0; i < bCoefficient.Length; i++)
                heading_device.password[i] = bCoefficient[i];

            if (param.Parameter != null)
            {
                byte[] bParameter = BitConverter.GetBytes(param.Parameter.AddressesRtu[0]);
                for (int i = 0; i < bParameter.Length; i++)
                    heading_device.password[i + 4] = bParameter[i];
            }

            // Bit 0 holds ValueType and bit 1 holds ValueSign, each reduced to its lowest bit.
            // ValueType 1 with ValueSign 1 gives mask 3, written as 0x03, 0x00 on little-endian
            // hardware. Because VModelToModelDeviceSpecific runs after
            // VModelToModelDeviceEthernet, these two bytes replace any TCP port stored there.
            UInt16 iMask = 0;
            iMask |= (UInt16)(param.ValueType & 1);
            iMask |= (UInt16)((param.ValueSign & 1) << 1);
            byte[] bMask = BitConverter.GetBytes(iMask);
            for (int i = 0; i < bMask.Length; i++)
                heading_device.password[i + 6] = bMask[i];
        }

        /// <summary>
        /// Creates the GOOSE subscriber block on demand and uses its ConfRev field to carry the
        /// Mercury device address.
        /// </summary>
        public virtual void VModelToModelDeviceMercury20X(Theading_device heading_device, Mercury20XDevice device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();

            heading_device.GooseSubscriber.ConfRev = device.Address;
        }

        /// <summary>
        /// Gives the record a new IEC 61850 client block. It makes sure the model-level IEC 61850
        /// settings and their client list exist before VModelToModelIec61850Client fills the block
        /// from the device.
        /// </summary>
        public virtual void VModelToModelDeviceIec61850(Theading_device heading_device, Iec61850Device device)
        {
            heading_device.Iec61850Client = new TIec61850Settings_Client();
            
            int index = _viewModel.Devices.ListDevices.Where(d => d is Iec61850Device).ToList().IndexOf(device);

            if (_model.Iec61850 == null)
                _model.Iec61850 = new TIec61850Settings();

            if (_model.Iec61850.Clients == null)
                _model.Iec61850.Clients = new List<TIec61850Settings_Client>();

            VModelToModelIec61850Client(heading_device.Iec61850Client, device);
        }

        /// <summary>
        /// Calls the type-specific converter after casting the device to the class its Type names,
        /// so a Type that does not match the runtime class throws InvalidCastException. Types
        /// without a branch here only get the generic parameter step.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }
            else
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            }
            else
            if (device.Type == TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            }
            else
            if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            }
            else
            if (device.Type == (int)TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }
            else
            if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            }
            else
            if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            }
            else
            if (device.Type == TypePollingDeviceEnum.T54)
            {
                VModelToModelDeviceT54(heading_device, (T54Device)device);
            }
            else
            if (device.Type == TypePollingDeviceEnum.Mercury20X)
            {
                VModelToModelDeviceMercury20X(heading_device, (Mercury20XDevice)device);
            }
            else
            if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }

            // IEC 101 is the only type that skips the generic parameter conversion.
            if (device.Type != (int)TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);//Это для прочего оборудования
            }
        }

        public override void VModelToModelDeviceMain(Theading_device heading_device, Device device)
        {
            // Starts from a fresh TDevice port block, so nothing from an earlier conversion of the
            // same record survives in it. The Ethernet and Specific steps run after the password
            // step and write into password too, so their bytes override any earlier value at the
            // same index.
            heading_device.port = new TDevice();

            // Описание
            VModelToModelDeviceDescription(heading_device, device);
            // Порт - Интерфейс
            VModelToModelDevicePort(heading_device, device);
            // Тайм-аут после приёма
            VModelToModelDeviceTimeoutAfterReceive(heading_device, device);
            // Запретить опрос
            VModelToModelDeviceDisablePoll(heading_device, device);
            VModelToModelDeviceEnable101(heading_device, device);
            // Адрес синхр.
            VModelToModelDeviceSynch(heading_device, device);
            // Маска ИУ сост Или
            VModelToModelDeviceFarDeviceMaskOr(heading_device, device);
            // Отключить опрос Ts
            VModelToModelDeviceDisableTsOprosa(heading_device, device);

            //Тип устройства
            VModelToModelDeviceType(heading_device, device);
            VModelToModelDeviceIec101(heading_device, device);
            Device static_IED = device;
            // VModelToModelDeviceReserve can replace static_IED through ref. The start address and
            // parameter count are then taken from that device, while the other steps keep using
            // the original one.
            VModelToModelDeviceReserve(heading_device, device, ref static_IED);
            VModelToModelDeviceStartAdrParameters(heading_device, device, static_IED);
            VModelToModelDeviceNumParameters(heading_device, device, static_IED);
            //Пароль
            VModelToModelDevicePassword(heading_device, device);
            //Ethernet
            VModelToModelDeviceEthernet(heading_device, device);
            //Параметры для устройств, кроме 101
            VModelToModelDeviceSpecific(heading_device, device);

        }

        /// <summary>
        /// Rebuilds heading_devices from scratch. Main devices come first, each run through the
        /// full conversion plus VModelToModelDeviceReserved. Reserve devices follow and go only
        /// through VModelToModelDeviceReserving.
        /// </summary>
        public override void VModelToModelDevices()
        {
            _model.heading_devices = new List<Theading_device>();
            foreach (var item in _viewModel.Devices.ListDevices)
            {
                // Devices whose type code exceeds max_support_type for the settings version are
                // left out. Because of that, a record's position can differ from the device's
                // position in ListDevices.
                if ((byte)item.Type <= Encs3mV3Constants.max_support_type(_viewModel.SettingsVersion))//El940, modbusTCP и тд
                {
                    Theading_device heading_device = new Theading_device();
                    VModelToModelDeviceMain(heading_device, item);
                    VModelToModelDeviceReserved(heading_device, item);
                    _model.heading_devices.Add(heading_device);
                }
            }

            foreach (var item in _viewModel.Devices.ListReserveDevices)
            {
                if ((byte)item.Type <= Encs3mV3Constants.max_support_type(_viewModel.SettingsVersion))
                {
                    Theading_device heading_device = new Theading_device();
                    VModelToModelDeviceReserving(heading_device, item);
                    _model.heading_devices.Add(heading_device);

                }
            }
        }

        /// <summary>
        /// Expects _model.Iec61850 to be non-null already. A null Mode yields a null Index, which
        /// Convert.ToByte turns into 0.
        /// </summary>
        public virtual void VModelToModelIec61850Common()
        {
            _model.Iec61850.Common = new TIec61850SettingsCommon();
            _model.Iec61850.Common.IedName = _viewModel.Iec61850Model.Common.IedName;
            _model.Iec61850.Common.ApName = _viewModel.Iec61850Model.Common.ApName;
            _model.Iec61850.Common.Mode = Convert.ToByte(_viewModel.Iec61850Model.Common.Mode?.Index);
        }

        /// <summary>
        /// Replaces the MMS block and copies the five addressing values unchanged. _model.Iec61850
        /// must already be non-null.
        /// </summary>
        public virtual void VModelToModelIec61850Mms()
        {
            _model.Iec61850.Mms = new TIec61850SettingsMms();
            _model.Iec61850.Mms.P_Selector = _viewModel.Iec61850Model.Mms.P_Selector;
            _model.Iec61850.Mms.S_Selector = _viewModel.Iec61850Model.Mms.S_Selector;
            _model.Iec61850.Mms.T_Selector = _viewModel.Iec61850Model.Mms.T_Selector;
            _model.Iec61850.Mms.AP_Title = _viewModel.Iec61850Model.Mms.AP_Title;
            _model.Iec61850.Mms.AE_Qualifer = _viewModel.Iec61850Model.Mms.AE_Qualifer;
        }
    }
}
