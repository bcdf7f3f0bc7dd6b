/*
 * Converts device settings between the stored controller configuration in _model and the screen
 * model in _viewModel, in both directions, by overriding and adding steps on top of the v18
 * parser. On reading, ModelToVModelDeviceSpecific fills per-type fields.
 * ModelToVModelDeviceParameters_SpesificDevices then links drive-controller signals and commands
 * to parameters found across all screen devices, so that lookup only finds what is already loaded.
 * On writing, VModelToModelDeviceSpecific dispatches on the device type and then writes the
 * device's parameters. The command tables and channel masks built by
 * VModelToModelParametersInitBaseAddressingTu are indexed by address in
 * VModelToModelDeviceParametersTu, so they have to exist before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Each override here replaces the matching v18 step outright; only ModelToVModelDeviceSpecific
    /// calls its base version.
    /// </summary>
    public class Encm3V5v19Parser: Encm3V5v18Parser
    {
        /// <summary>
        /// Reads only these two fields for Sirius devices, and VModelToModelDeviceSirius writes the
        /// same two slots back, so the two methods must change together.
        /// </summary>
        public override void ModelToVModelDeviceSirius(ViewModel.SiriusDevice device, Model.Theading_device heading_device)
        {
            // These fields reuse storage slots of other meanings for this device type; the write
            // path stores them in the same slots.
            device.RegisterOrder = heading_device.port.ignorVLAN;
            device.SynchAddress = heading_device.TI_start_adr;
        }

        /// <summary>
        /// Reads back the four values that VModelToModelDevice_Iec101 writes, two from the port
        /// block and two from the GooseSubscriber block.
        /// </summary>
        public override void ModelToVModelDeviceIec101(ViewModel.Iec101Device device, Model.Theading_device heading_device)
        {
            // Convert.ToBoolean treats any nonzero value as true, so a stored 2 reads as enabled
            // and is written back as 1.
            device.Enable100Group = System.Convert.ToBoolean(heading_device.port.enable100_gr1);
            // The stored group number is zero-based and the screen shows it one-based, for example
            // stored 0 is shown as 1; the write path subtracts 1 again.
            device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);
            // Any nonzero checkTest reads as true, while EnableGI below is true only for a stored
            // 0.
            device.UserProcessReset = heading_device.GooseSubscriber.checkTest != 0;
            // The stored flag has the opposite sense: 0 means general interrogation is on, and the
            // write path stores the negation.
            device.EnableGI = heading_device.GooseSubscriber.checkTime == 0;
        }

        /// <summary>
        /// Each of the three inversion flags is true for any nonzero stored value; the addresses of
        /// the signals they invert are resolved later in ModelToVModelDevicesParameters_InternalPd.
        /// </summary>
        public virtual void ModelToVModelDeviceInternalPD_Ts(ViewModel.InternalPdDevice device, Model.TInternalPdDevice deviceM)
        {
            device.InverseTs1 = System.Convert.ToBoolean(deviceM.invert_TCdevice_Off);
            device.InverseTs2 = System.Convert.ToBoolean(deviceM.invert_TCdevice_On);
            device.InverseTsBlock = System.Convert.ToBoolean(deviceM.invert_TCdevice);
        }

        /// <summary>
        /// The two indices set here choose which command of a double command is searched (0 for on,
        /// 1 for off, as ListTu is paired with the tables elsewhere in this class) and which
        /// address slot is compared in ModelToVModelDevicesParameters_InternalPd_Tu, so they have
        /// to be filled before that lookup runs.
        /// </summary>
        public virtual void ModelToVModelDeviceInternalPD_Tu(ViewModel.InternalPdDeviceTu tuVM, Model.TInternalPdDevice_adr_TU tuM)
        {
            tuVM.TableTypeIndex = (byte)tuM.use_reserv_table_TU;
            tuVM.TuTypeIndex = (byte)tuM.use_table_TUon_off_TABLEoff_on;
            tuVM.Inverse = System.Convert.ToBoolean(tuM.invert_TU);
        }

        /// <summary>
        /// SoftStart and Reverse come from port fields rather than from the drive-controller block,
        /// the same slots VModelToModelDeviceInternalPd stores them in; the command settings are
        /// then filled for Tu1 and Tu2 in that order.
        /// </summary>
        public virtual void ModelToVModelDeviceInternalPD_Other(ViewModel.InternalPdDevice device, Model.Theading_device heading_device)
        {
            var deviceM = heading_device.InternalPdDevice;
            device.SoftStart = System.Convert.ToBoolean(heading_device.port.enableTestMode);
            device.Reverse = System.Convert.ToBoolean(heading_device.port.useSrcAddr);
            device.MaxWorkTime = deviceM.ms500work;
            device.AttemptPause = deviceM.sec_pause;
            device.AttemptCount = deviceM.num;
            device.BatteryVoltageLow = deviceM.battareyVoltageOff;
            device.BatteryVoltageHigh = deviceM.battareyVoltageOn;
            device.BatteryVoltageLowTimeDelay = deviceM.battareyVoltageOffTimeDelay;
            device.TemperatureLow = deviceM.tTu1;
            device.TemperatureHigh = deviceM.tTu2;
            ModelToVModelDeviceInternalPD_Tu(device.Tu1, deviceM.AdrTu1);
            ModelToVModelDeviceInternalPD_Tu(device.Tu2, deviceM.AdrTu2);
        }

        /// <summary>
        /// A device with no stored drive-controller block keeps its current screen values, because
        /// both the inversion flags and the other settings are skipped.
        /// </summary>
        public virtual void ModelToVModelDeviceInternalPD(ViewModel.InternalPdDevice device, Model.Theading_device heading_device)
        {
            var deviceM = heading_device.InternalPdDevice;
            if (deviceM == null)
                return;
            ModelToVModelDeviceInternalPD_Ts(device, deviceM);
            ModelToVModelDeviceInternalPD_Other(device, heading_device);
        }

        /// <summary>
        /// A missing Spodes block leaves every field as it is. Each list selection is the entry
        /// whose Index equals the stored value, or null when none matches. For example, a stored
        /// version with no entry in SpodesVersionList gives null, and VModelToModelDeviceSpodes
        /// then leaves version at the value a new TSPODES has.
        /// </summary>
        public virtual void ModelToVModelDeviceSpodes(ViewModel.SpodesDevice device, Model.Theading_device heading_device)
        {
            if (heading_device.SpodesDevice == null)
                return;

            device.SpodesAddressSn = heading_device.SpodesDevice.addressSN;
            device.SpodesAddressLn = heading_device.SpodesDevice.addressLN;
            device.SpodesWaitAnswerTime = heading_device.SpodesDevice.waitAnswerTime;
            // The option lists have to be filled before this runs, because FirstOrDefault on an
            // empty list gives null for every selection.
            device.SpodesVersion = device.SpodesVersionList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.version);
            device.SpodesAuthType = device.SpodesAuthTypeList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.authType);
            device.SpodesPriority = device.SpodesPriorityList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.priority);
            device.SpodesServiceClass = device.SpodesServiceClassList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.serviceClass);
            device.SpodesPassword = heading_device.SpodesDevice.password;
        }
        
        /// <summary>
        /// The base mapping runs first, then the two device types added at this level are filled;
        /// each cast relies on Type matching the concrete screen class.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(ViewModel.Device device, Model.Theading_device heading_device)
        {
            base.ModelToVModelDeviceSpecific(device, heading_device);
            if (device.Type == ViewModel.TypePollingDeviceEnum.InternalPD)
            {
                ModelToVModelDeviceInternalPD((ViewModel.InternalPdDevice)device, heading_device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.Spodes)
            {
                ModelToVModelDeviceSpodes((ViewModel.SpodesDevice)device, heading_device);
            }
        }

        // Реальные заполнение параметров из модели в модель отображения
        public virtual void ModelToVModelDevicesParameters_InternalPd_Tu(ViewModel.InternalPdDeviceTu tuVM, Model.TInternalPdDevice_adr_TU tuM)
        {
            // An address of 65535 marks an unassigned command, so both the selected command and
            // its device are cleared instead of searched for.
            if (tuM.adr_TU == 65535)
            {
                tuVM.TuDevice = null;
                tuVM.Tu = null;
                return;
            }
            // The search covers the parameters of every screen device, including the drive
            // controller itself.
            var list = new List<ViewModel.ParameterAddressTuDouble>();
            // Only parameters of type Tu that are double commands are collected; single commands
            // are skipped.
            foreach (var device in _viewModel.Devices.ListDevices)
                list.AddRange(device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Tu).OfType<ViewModel.ParameterAddressTuDouble>());
            // The command is found by matching the stored address against the chosen table (main
            // or reserve) of the chosen direction (on or off) across all devices' double command
            // parameters; the first match wins, and none leaves both fields null.
            tuVM.Tu = list
                .Where(t => t.ListTu[tuVM.TuTypeIndex].AddressesRtu[tuVM.TableTypeIndex] == tuM.adr_TU)
                .Select(t => t.ListTu[tuVM.TuTypeIndex])
                .ToList()
                .FirstOrDefault();
            // The owning device is taken from the found command rather than searched on its own,
            // so it can never disagree with Tu.
            tuVM.TuDevice = tuVM.Tu?.ParentDevice;
        }

        // Реальные заполнение параметров из модели в модель отображения
        public virtual void ModelToVModelDevicesParameters_InternalPd(ViewModel.InternalPdDevice deviceVM, Model.TInternalPdDevice deviceM)
        {
            // Position signals are matched on their first address slot only, the same slot
            // VModelToModelDeviceInternalPd writes. A stored 0, which the write path uses for no
            // selection, is searched like any other value and picks a Ts parameter whose first
            // address is 0 if one exists.
            deviceVM.PosTs1 = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts)
                .Where(p => p.AddressesRtu[0] == deviceM.out_adr_TCdevice_Off)
                .FirstOrDefault();
            deviceVM.PosDevice = deviceVM.PosTs1?.ParentDevice;
            deviceVM.PosTs2 = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts)
                .Where(p => p.AddressesRtu[0] == deviceM.out_adr_TCdevice_On)
                .FirstOrDefault();
            // This overwrites the device set from the first position signal, so the shown device
            // always follows the second one, and is null when the second is not found.
            deviceVM.PosDevice = deviceVM.PosTs2?.ParentDevice;
            // The block signal has its own device field, so it is not affected by the overwriting
            // of PosDevice done for the two position signals.
            deviceVM.PosTsBlock = _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts)
                .Where(p => p.AddressesRtu[0] == deviceM.out_adr_TCdevice)
                .FirstOrDefault();
            deviceVM.PosTsBlockDevice = deviceVM.PosTsBlock?.ParentDevice;

            // Реальные заполнение параметров из модели в модель отображения
            ModelToVModelDevicesParameters_InternalPd_Tu(deviceVM.Tu1, deviceM.AdrTu1);
            ModelToVModelDevicesParameters_InternalPd_Tu(deviceVM.Tu2, deviceM.AdrTu2);
        }

        // Реальные заполнение параметров из модели в модель отображения
        public virtual void ModelToVModelDevicesInternalPd()
        {
            // Devices are matched to screen devices by position: the i-th stored drive controller
            // fills the i-th screen one, and any surplus on either side is left untouched.
            var headingDevicesInternalPdM = _model.heading_devices.Where(d => d.type_device == 37).Where(d => d.name_device == 0).ToList();
            // Both lists keep their original order, which is what lets the position pairing below
            // line stored and screen drive controllers up.
            var devicesInternalPdVM = _viewModel.Devices.ListDevices.Where(d => d.Type == ViewModel.TypePollingDeviceEnum.InternalPD).ToList();
            for (int i = 0; i < headingDevicesInternalPdM.Count; i++)
            {
                if (i<devicesInternalPdVM.Count)
                {
                    ModelToVModelDevicesParameters_InternalPd((ViewModel.InternalPdDevice)devicesInternalPdVM[i], headingDevicesInternalPdM[i].InternalPdDevice);
                }
            }
        }

        /// <summary>
        /// Replaces the base list of passes rather than extending it, so every pass needed has to
        /// be listed here; the drive-controller linking runs last, after the other built-in device
        /// types are filled.
        /// </summary>
        public override void ModelToVModelDeviceParameters_SpesificDevices()
        {
            ModelToVModelDevicesSumInternal();
            ModelToVModelDevicesInternal();
            ModelToVModelDevicesLogicDO();
            ModelToVModelDevicesInternalPd();
        }

        /// <summary>
        /// A mask value of 0 disables a channel and any other value enables it. For example, with
        /// 20 configured channels and a 16-entry mask, channels 0 to 15 take their state from the
        /// mask and channels 16 to 19 keep theirs.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuChannelsEnable(ViewModel.ParameterAddress parameter, List<byte> mask)
        {
            // The loop runs over the configured channels and stops early at the end of the mask,
            // so channels beyond the stored mask keep their current enable state.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                if (i < mask.Count)
                {
                    parameter.ChannelAddresses[i].Enable = System.Convert.ToBoolean(mask[i]);
                }
            }
        }

        /// <summary>
        /// Each parameter is read from the on tables as direction 0 and from the off tables as
        /// direction 1, then channel masks are applied, then the list is sorted.
        /// </summary>
        public override void ModelToVModelDeviceParameterTu(ViewModel.Device device, List<ViewModel.ParameterAddress> Parameters, int i)
        {
            ModelToVModelDeviceParameterTuAny(device, Parameters, i, 0, _model.convert_table_TU_ON.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU);
            ModelToVModelDeviceParameterTuAny(device, Parameters, i, 1, _model.convert_table_TU_OFF.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU);
            // Both per-direction masks are read only for double command parameters, and only when
            // the address indexes into the mask list; a larger address keeps the default channel
            // enables.
            if ((Parameters[i] is ViewModel.ParameterAddressTuDouble)|| Parameters[i].GetType().IsSubclassOf(typeof(ViewModel.ParameterAddressTuDouble)))
            {
                var p = (ViewModel.ParameterAddressTuDouble)Parameters[i];
                // The first address of each command is the index into the mask list; for example,
                // an on command at address 5 reads TU_ON_chanels_mask[5].
                if (p.ListTu[0].AddressesRtu[0] < _model.TU_ON_chanels_mask.Count)
                {
                    ModelToVModelDeviceParameterTuChannelsEnable(p.ListTu[0], _model.TU_ON_chanels_mask[p.ListTu[0].AddressesRtu[0]]);
                }
                if (p.ListTu[1].AddressesRtu[0] < _model.TU_OFF_chanels_mask.Count)
                {
                    ModelToVModelDeviceParameterTuChannelsEnable(p.ListTu[1], _model.TU_OFF_chanels_mask[p.ListTu[1].AddressesRtu[0]]);
                }

            }

            ModelToVModelDeviceParameterSort(device, Parameters);
        }

        /// <summary>
        /// IndexOf finds the chosen port by equality within the allowed list. The stored value is
        /// that entry's Index, not its position: if the chosen port is the second entry and its
        /// Index is 3, the stored value is 3.
        /// </summary>
        public override void VModelToModelDevicePort(Model.Theading_device heading_device, ViewModel.Device device)
        {
            // Devices built into the controller always get port 6; the others use the index of the
            // chosen port, or 0 when it is not in the allowed list.
            if ((device.Type == ViewModel.TypePollingDeviceEnum.Internal)||
                (device.Type == ViewModel.TypePollingDeviceEnum.SumInternal) ||
                (device.Type == ViewModel.TypePollingDeviceEnum.LogicDO) ||
                (device.Type == ViewModel.TypePollingDeviceEnum.InternalPD))
            {
                heading_device.port.port = 6;
            }
            else
            {
                var ports = ViewModel.Encm3V5Features.GetListDeviceInterfacePort(_viewModel, device);
                Int32 portIndex = ports.IndexOf(device.Port);
                heading_device.port.port = (byte)((portIndex >= 0) ? ports[portIndex].Index : 0);
            }

        }

        /// <summary>
        /// Writes the two slots that ModelToVModelDeviceSirius reads, so the meanings of these
        /// slots must stay paired.
        /// </summary>
        public override void VModelToModelDeviceSirius(Model.Theading_device heading_device, ViewModel.SiriusDevice device)
        {
            heading_device.port.ignorVLAN= device.RegisterOrder;
            heading_device.TI_start_adr= device.SynchAddress;
        }

        public override void VModelToModelDevice_Iec101(Model.Theading_device heading_device, ViewModel.Iec101Device device)
        {
            heading_device.port.enable100_gr1= System.Convert.ToByte(device.Enable100Group);                             
            // Convert.ToByte checks the range, so a shown group of 1 is stored as 0, while a shown
            // 0 gives -1 and throws OverflowException instead of wrapping.
            heading_device.port.nomer100_gr= System.Convert.ToByte(device.Number100Group - 1);

            // The subscriber block is created if absent because the Iec101 flags live in it.
            heading_device.GooseSubscriber = heading_device.GooseSubscriber?? new Model.TGooseSubscriber();
            heading_device.GooseSubscriber.checkTest = System.Convert.ToByte(device.UserProcessReset);
            heading_device.GooseSubscriber.checkTime = System.Convert.ToByte(!device.EnableGI);
        }


        /// <summary>
        /// The address comes from the slot chosen by TableTypeIndex, the same slot the read lookup
        /// compares, so a round trip finds the same command; ignore_TU and use_ustavka_when_TU are
        /// always written as 0.
        /// </summary>
        public virtual void VModelToModelDeviceInternalPD_Tu(Model.TInternalPdDevice_adr_TU tuM, ViewModel.InternalPdDeviceTu tuVM)
        {            
            // With no command selected the address is written as 65535, so reading it back takes
            // the unassigned path.
            tuM.adr_TU = (tuVM.Tu == null)?(ushort)0xFFFF:tuVM.Tu.AddressesRtu[tuVM.TableTypeIndex];                
            tuM.ignore_TU = 0x00;
            tuM.use_reserv_table_TU = tuVM.TableTypeIndex;
            tuM.use_table_TUon_off_TABLEoff_on = tuVM.TuTypeIndex;
            tuM.invert_TU = System.Convert.ToByte(tuVM.Inverse);
            tuM.use_ustavka_when_TU = 0x00;            
        }

        /// <summary>
        /// Each position signal stores its first address, or 0 when nothing is selected. PosDevice
        /// and PosTsBlockDevice are not stored; on reading they are rebuilt from the signals that
        /// are found.
        /// </summary>
        public virtual void VModelToModelDeviceInternalPd(Model.Theading_device heading_device, ViewModel.InternalPdDevice device)
        {
            // Missing blocks are created first so the field writes below never hit a null.
            heading_device.InternalPdDevice = heading_device.InternalPdDevice?? new Model.TInternalPdDevice();
            heading_device.InternalPdDevice.AdrTu1 = heading_device.InternalPdDevice.AdrTu1?? new Model.TInternalPdDevice_adr_TU();
            heading_device.InternalPdDevice.AdrTu2 = heading_device.InternalPdDevice.AdrTu2?? new Model.TInternalPdDevice_adr_TU();
            heading_device.InternalPdDevice.out_adr_TCdevice_Off = (device.PosTs1 == null)?(ushort)0x0000:device.PosTs1.AddressesRtu[0];
            heading_device.InternalPdDevice.invert_TCdevice_Off = System.Convert.ToByte(device.InverseTs1);
            heading_device.InternalPdDevice.out_adr_TCdevice_On = (device.PosTs2 == null)?(ushort)0x0000:device.PosTs2.AddressesRtu[0];
            heading_device.InternalPdDevice.invert_TCdevice_On = System.Convert.ToByte(device.InverseTs2);
            heading_device.InternalPdDevice.out_adr_TCdevice = (device.PosTsBlock == null)?(ushort)0x0000:device.PosTsBlock.AddressesRtu[0];
            heading_device.InternalPdDevice.invert_TCdevice = System.Convert.ToByte(device.InverseTsBlock);            
            // SoftStart and Reverse go into port fields, the slots
            // ModelToVModelDeviceInternalPD_Other reads them from.
            heading_device.port.enableTestMode = System.Convert.ToByte(device.SoftStart);
            heading_device.port.useSrcAddr = System.Convert.ToByte(device.Reverse);
            heading_device.InternalPdDevice.ms500work = device.MaxWorkTime;
            heading_device.InternalPdDevice.sec_pause = device.AttemptPause;
            heading_device.InternalPdDevice.num = device.AttemptCount;
            heading_device.InternalPdDevice.battareyVoltageOff = device.BatteryVoltageLow;
            heading_device.InternalPdDevice.battareyVoltageOn = device.BatteryVoltageHigh;
            heading_device.InternalPdDevice.battareyVoltageOffTimeDelay = device.BatteryVoltageLowTimeDelay;            
            heading_device.InternalPdDevice.tTu1 = device.TemperatureLow;
            heading_device.InternalPdDevice.tTu2 = device.TemperatureHigh;            
            VModelToModelDeviceInternalPD_Tu(heading_device.InternalPdDevice.AdrTu1, device.Tu1);
            VModelToModelDeviceInternalPD_Tu(heading_device.InternalPdDevice.AdrTu2, device.Tu2);
        }

        public virtual void VModelToModelDeviceSpodes(Model.Theading_device heading_device, ViewModel.SpodesDevice device)
        {
            // The block is always replaced, so fields not set here fall back to defaults; a null
            // selection leaves its field at the default.
            heading_device.SpodesDevice = new Model.TSPODES();
            // Addresses, wait time and password are copied as they are, even when zero or empty;
            // only the four list selections are conditional.
            heading_device.SpodesDevice.addressSN = device.SpodesAddressSn;
            heading_device.SpodesDevice.addressLN = device.SpodesAddressLn;
            heading_device.SpodesDevice.waitAnswerTime = device.SpodesWaitAnswerTime;
            if (device.SpodesVersion != null)
                heading_device.SpodesDevice.version = (byte)device.SpodesVersion.Index;
            if (device.SpodesAuthType != null)
                heading_device.SpodesDevice.authType = (byte)device.SpodesAuthType.Index;
            if (device.SpodesPriority != null)
                heading_device.SpodesDevice.priority = (byte)device.SpodesPriority.Index;
            if (device.SpodesServiceClass != null)
                heading_device.SpodesDevice.serviceClass = (byte)device.SpodesServiceClass.Index;
            heading_device.SpodesDevice.password = device.SpodesPassword;
        }

        /// <summary>
        /// Exactly one branch runs for each listed type, and each casts to the screen class of that
        /// type; a type without a branch only gets the general parameter write at the end.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Model.Theading_device heading_device, ViewModel.Device device)
        {
            if (device.Type == ViewModel.TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (ViewModel.GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (ViewModel.GooseDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, (ViewModel.ModbusDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.ModbusNew)
            {
                VModelToModelDeviceModbusNew(heading_device, (ViewModel.ModbusNewDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, (ViewModel.A1800Device)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Sirius)
            {
                VModelToModelDeviceSirius(heading_device, (ViewModel.SiriusDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Iec101)
            {
                // The shared Iec101 fields are written before the layout-specific ones, whichever
                // layout is chosen.
                VModelToModelDevice_Iec101(heading_device, (ViewModel.Iec101Device)device);
                // Mode 1 selects the new Iec101 layout, any other value the old one.
                if (((ViewModel.Iec101Device)device).Mode == 1)
                {
                    VModelToModelDevice_Iec101New(heading_device, (ViewModel.Iec101Device)device);
                }
                else
                {
                    VModelToModelDevice_Iec101Old(heading_device, (ViewModel.Iec101Device)device);
                }
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Internal)
            {
                VModelToModelDeviceInternal(heading_device, (ViewModel.InternalDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (ViewModel.Iec103Device)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, (ViewModel.SumInternalDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Ce6850m)
            {
                VModelToModelDeviceCe6850m(heading_device, (ViewModel.Ce6850mDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Ce30x)
            {
                VModelToModelDeviceCe30x(heading_device, (ViewModel.Ce30xDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Mercury20x)
            {
                VModelToModelDeviceMercurySinglePhase(heading_device, (ViewModel.Mercury20xDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (ViewModel.LogicDODevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (ViewModel.Iec61850Device)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Snmp)
            {
                VModelToModelDeviceSnmp(heading_device, (ViewModel.SnmpDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.SpaBus)
            {
                VModelToModelDeviceSpaBus(heading_device, (ViewModel.SpaBusDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Bmrz)
            {
                VModelToModelDeviceBmrz(heading_device, (ViewModel.BmrzDevice)device);
            }
            else
            if (device.Type == ViewModel.TypePollingDeviceEnum.Osdp)
            {
                VModelToModelDeviceOsdp(heading_device, (ViewModel.OsdpDevice)device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.InternalPD)
            {
                VModelToModelDeviceInternalPd(heading_device, (ViewModel.InternalPdDevice)device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.Spodes)
            {
                VModelToModelDeviceSpodes(heading_device, (ViewModel.SpodesDevice)device);
            }
            // Iec101 devices skip the general parameter write here, so their parameters are
            // written elsewhere.
            if (device.Type!= ViewModel.TypePollingDeviceEnum.Iec101)
                VModelToModelDeviceParameters(heading_device, device);
            
        }

        public override void VModelToModelParametersInitBaseAddressingTu()
        {
            // Both tables get 2048 entries filled with 0xFF/0xFFFF, the unassigned value, so
            // writes by address below 2048 can index directly.
            _model.convert_table_TU_ON = new Model.Tconvert_table_TU_V2();
            _model.convert_table_TU_ON.convert_adress_TU = new List<Model.Tconvert_adress_TU_V2>();
            _model.convert_table_TU_OFF = new Model.Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF.convert_adress_TU = new List<Model.Tconvert_adress_TU_V2>();
            for (int i = 0; i < 2048; i++)
            {
                Model.Tconvert_adress_TU_V2 newTU = new Model.Tconvert_adress_TU_V2();
                newTU.lokal_adr = 0xFF;
                newTU.time = 0xFF;
                newTU.adress_TU = 0xFFFF;
                _model.convert_table_TU_ON.convert_adress_TU.Add(newTU);
            }

            for (int i = 0; i < 2048; i++)
            {
                Model.Tconvert_adress_TU_V2 newTU = new Model.Tconvert_adress_TU_V2();
                newTU.lokal_adr = 0xFF;
                newTU.time = 0xFF;
                newTU.adress_TU = 0xFFFF;
                _model.convert_table_TU_OFF.convert_adress_TU.Add(newTU);
            }

            // The mask lists are indexed by command address, as the reads and writes through
            // AddressesRtu[0] show, so their 2048 entries cover addresses 0 to 2047.
            _model.TU_ON_chanels_mask = new List<List<byte>>();
            _model.TU_OFF_chanels_mask = new List<List<byte>>();

            // Each address gets a 16-byte mask with every channel enabled, so commands never
            // written keep all channels on.
            for (int i = 0; i < 2048; i++)
            {
                _model.TU_ON_chanels_mask.Add(new List<byte>());
                _model.TU_OFF_chanels_mask.Add(new List<byte>());
                for (int j = 0; j < 16; j++)
                {
                    _model.TU_ON_chanels_mask[i].Add(1);
                    _model.TU_OFF_chanels_mask[i].Add(1);
                }
            }
        }

        /// <summary>
        /// The list is cleared and refilled in place, so the entry held in _model changes directly.
        /// For example, a parameter with four channels set on, on, off, on gives 1, 1, 0, 1
        /// followed by twelve 0 values, while a command that is never written keeps the sixteen 1
        /// values set at initialization.
        /// </summary>
        public virtual void VModelToModelDeviceParameterTuChannelsEnable(ViewModel.ParameterAddress parameter, List<byte> mask)
        {
            // The mask is rebuilt to exactly 16 entries; channels beyond the parameter's channel
            // list are written as disabled.
            mask.Clear();
            for (int i = 0; i < 16; i++)
            {
                if (i<parameter.ChannelAddresses.Count)
                {
                    mask.Add(System.Convert.ToByte(parameter.ChannelAddresses[i].Enable));
                }
                else
                {
                    mask.Add(0);
                }

            }
        }

        /// <summary>
        /// Only this device's Tu parameters are written. Each double command writes its on command
        /// to the on tables and its off command to the off tables, then refreshes both channel
        /// masks.
        /// </summary>
        public override void VModelToModelDeviceParametersTu(ViewModel.Device device)
        {
            List<ViewModel.ParameterAddress> Parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Tu).ToList();
            foreach (var parameter in Parameters)
            {
                if (parameter is ViewModel.ParameterAddressTuDouble || parameter.GetType().IsSubclassOf(typeof(ViewModel.ParameterAddressTuDouble)))
                {
                    var p = (ViewModel.ParameterAddressTuDouble)parameter;
                    // The reserve table is passed as null when any link on the way to it is
                    // missing, while the main table is dereferenced directly and so has to exist,
                    // as VModelToModelParametersInitBaseAddressingTu sets it up.
                    VModelToModelDeviceParametersTuParameter(device, p.ListTu[0], _model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, p.ListTu[1], _model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                    // Addresses of 2048 or more have no mask slot and are skipped, matching the
                    // table size set up at initialization.
                    if (p.ListTu[0].AddressesRtu[0] < 2048)
                    {
                        VModelToModelDeviceParameterTuChannelsEnable(p.ListTu[0], _model.TU_ON_chanels_mask[p.ListTu[0].AddressesRtu[0]]);
                    }
                    if (p.ListTu[1].AddressesRtu[0]<2048)
                    {
                        VModelToModelDeviceParameterTuChannelsEnable(p.ListTu[1], _model.TU_OFF_chanels_mask[p.ListTu[1].AddressesRtu[0]]);
                    }
                }
                else
                {
                    // A single command is written into both the on and off tables.
                    VModelToModelDeviceParametersTuParameter(device, (ViewModel.ParameterAddressTu)parameter, _model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    // Neither call for a single command is followed by a mask update, so that
                    // command's channel mask entries keep what they already hold.
                    VModelToModelDeviceParametersTuParameter(device, (ViewModel.ParameterAddressTu)parameter, _model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                }                
            }
        }
    }
}
