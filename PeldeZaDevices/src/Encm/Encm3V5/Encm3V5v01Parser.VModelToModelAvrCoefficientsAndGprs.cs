using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v01Parser : Encm3V5Parser
    {
        #region Методы преобразования модели отображения во внутреннюю модель устройства

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для групп
        /// </summary>
        public virtual void VModelToModelGroups()
        {
            // The descriptor list is rebuilt from scratch on every call, so its indices match the
            // view-model group indices that VModelToModelCoeffMain later uses through IndexOf.
            _model.Group_descriptor = new List<TGroup_descriptor>();
            // The last group in the view model is never written to the device. With 5 groups, only
            // indices 0 to 3 get descriptors. If the list is empty, Count-1 is -1 and Take returns
            // nothing.
            foreach (Group groupV in _viewModel.GroupsSettings.Groups.Take(_viewModel.GroupsSettings.Groups.Count-1).ToList())
            {
                TGroup_descriptor descr = new TGroup_descriptor();
                VModelToModelGroup(groupV, descr);
                _model.Group_descriptor.Add(descr);
            }
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для таймеров запуска
        /// автоматического ввода резерва
        /// </summary>
        public virtual void VModelToModelAvrTs(TTC_avr TC_avr, TsAvr tsAvr)
        {
            // A missing device or a negative DeviceIndex both become address 0, so "not set" and
            // "first device" are indistinguishable in the device model.
            if (tsAvr.DeviceRef == null)
                TC_avr.lokal_adr_device = 0;
            else
                TC_avr.lokal_adr_device = (byte)(tsAvr.DeviceRef.DeviceIndex < 0 ? 0 : tsAvr.DeviceRef.DeviceIndex);

            if (tsAvr.Ts == null)
                TC_avr.lokal_TC_of_device = 0;
            else
            {
                // The TS number is the position of the signal among only the TS-type parameters of
                // its parent device, not among all parameters. A signal not found there falls back
                // to 0.
                var ts = tsAvr.Ts.ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                TC_avr.lokal_TC_of_device = (byte)(ts.IndexOf(tsAvr.Ts) < 0 ? 0 : ts.IndexOf(tsAvr.Ts));
            }

            // Each logic flag is stored as 0 or 1.
            TC_avr.xor = System.Convert.ToByte(tsAvr.LogicXor);
            TC_avr.and = System.Convert.ToByte(tsAvr.LogicAnd);
            TC_avr.or = System.Convert.ToByte(tsAvr.LogicOr);
            TC_avr.use = System.Convert.ToByte(tsAvr.LogicUse);
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для команд вывода
        /// автоматического ввода резерва
        /// </summary>
        public virtual void VModelToModelAvrTu(TTU_avr TU_avr, TuAvr tuAvr)
        {
            // The output address is 0 when no device or TU is chosen, or when the TU no longer
            // belongs to its parent's parameter list. Otherwise it is the first RTU address.
            TU_avr.TU_out_adr = (ushort)(tuAvr.DeviceRef == null ? 0 : tuAvr.Tu == null ? 0 : tuAvr.Tu.ParentDevice.Parameters.IndexOf(tuAvr.Tu) < 0 ? 0 : tuAvr.Tu.AddressesRtu[0]);
            // The command code is the position of the selected type in TypeList, with 0 when the
            // type is not in the list.
            TU_avr.command = (byte)(tuAvr.TypeList.IndexOf(tuAvr.Type) < 0 ? 0 : tuAvr.TypeList.IndexOf(tuAvr.Type));
            
            // For command 0 the state index is stored as is. For any other command, the first
            // state maps to 1 and every other state to 2, and an unknown state also becomes 1.
            int stateIndex = tuAvr.StateList.IndexOf(tuAvr.State);
            if (TU_avr.command == 0)
                TU_avr.DSC = (byte)(stateIndex < 0 ? 0 : stateIndex);
            else
                TU_avr.DSC = (byte)(stateIndex < 0 ? 1 : stateIndex == 0 ? 1 : 2);

            // QU holds the position of the selected time in TimeList, with 0 if it is not listed.
            TU_avr.QU = (byte)(tuAvr.TimeList.IndexOf(tuAvr.Time) < 0 ? 0 : tuAvr.TimeList.IndexOf(tuAvr.Time));
            
            TU_avr.timeout = tuAvr.Timeout;
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для автоматического ввода резерва
        /// </summary>
        public virtual void VModelToModelAvr()
        {
            // Without reserve-switchover settings, AVR_adj is left untouched rather than cleared.
            if (_viewModel.AvrSettings != null)
            {
                _model.AVR_adj = new TAVR();

                _model.AVR_adj.TC_svn = new TTC_avr();
                _model.AVR_adj.TC_shvn_a = new TTC_avr();
                _model.AVR_adj.TC_shvn_b = new TTC_avr();
                _model.AVR_adj.TC_avr_not_ready = new TTC_avr();
                _model.AVR_adj.TC_oc = new TTC_avr();

                _model.AVR_adj.TU_svn_otkl = new TTU_avr();
                _model.AVR_adj.TU_shvn_a_vkl = new TTU_avr();
                _model.AVR_adj.TU_shvn_b_vkl = new TTU_avr();
                _model.AVR_adj.TU_oc_vkl = new TTU_avr();
                _model.AVR_adj.TU_oc_otkl = new TTU_avr();

                // The fixed positions in ListTsAvr and ListTuAvr map onto named device slots, so
                // reordering those lists changes which signal drives which slot. Both lists must
                // hold at least five entries.
                VModelToModelAvrTs(_model.AVR_adj.TC_svn, _viewModel.AvrSettings.ListTsAvr[0]);
                VModelToModelAvrTs(_model.AVR_adj.TC_shvn_a, _viewModel.AvrSettings.ListTsAvr[1]);
                VModelToModelAvrTs(_model.AVR_adj.TC_shvn_b, _viewModel.AvrSettings.ListTsAvr[2]);
                VModelToModelAvrTs(_model.AVR_adj.TC_avr_not_ready, _viewModel.AvrSettings.ListTsAvr[3]);
                VModelToModelAvrTs(_model.AVR_adj.TC_oc, _viewModel.AvrSettings.ListTsAvr[4]);

                VModelToModelAvrTu(_model.AVR_adj.TU_svn_otkl, _viewModel.AvrSettings.ListTuAvr[0]);
                VModelToModelAvrTu(_model.AVR_adj.TU_shvn_a_vkl, _viewModel.AvrSettings.ListTuAvr[1]);
                VModelToModelAvrTu(_model.AVR_adj.TU_shvn_b_vkl, _viewModel.AvrSettings.ListTuAvr[2]);
                VModelToModelAvrTu(_model.AVR_adj.TU_oc_vkl, _viewModel.AvrSettings.ListTuAvr[3]);
                VModelToModelAvrTu(_model.AVR_adj.TU_oc_otkl, _viewModel.AvrSettings.ListTuAvr[4]);
                
                // The mask always has exactly 16 entries. Channels beyond 16 are ignored, and
                // missing channels are padded with 0.
                _model.AVR_adj.mask = new List<byte>();
                for (int i = 0; i < 16; i++)
                    if (i < _viewModel.ChannelsSetting.Channels.Count)
                        _model.AVR_adj.mask.Add(Convert.ToByte(_viewModel.ChannelsSetting.Channels[i].EnableAvr));
                    else
                        _model.AVR_adj.mask.Add(0);
            }
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для коэффициентов трансформации
        /// Главный метод
        /// </summary>
        public virtual void VModelToModelCoeff()
        {
            // Init must run first, because Main appends to Koeff and writes into the 0x2000-entry
            // index table that Init creates.
            VModelToModelCoeffInit();           //очистка и заполнение 0 и FF базовых структур
            List<Device> ListDevices = VModelToModelCoeffGetListDevices();  //только те, кто будет в составе energo24
            VModelToModelCoeffMain(ListDevices);
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для коэффициентов трансформации
        /// Очистка и заполнение 0 и FF базовых структур
        /// </summary>
        public virtual void VModelToModelCoeffInit()
        {
            // 0xFF in the index table marks a parameter with no per-parameter coefficient.
            _model.Koeff = new List<float>();
            _model.indexKoeff_TI_parameters = new List<byte>();
            for (int i = 0; i < 0x2000; i++)                                 //количество параметров в памяти
                _model.indexKoeff_TI_parameters.Add(0xFF);
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для коэффициентов трансформации
        /// Получение списка девайсов
        /// </summary>
        public virtual List<Device> VModelToModelCoeffGetListDevices()
        {
            // Devices of type 0 are left out of the coefficient table.
            return _viewModel.Devices.ListDevices.Where(d => d.Type != 0).ToList();
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для коэффициентов трансформации
        /// Основная работа
        /// </summary>
        public virtual void VModelToModelCoeffMain(List<Device> ListDevices)
        {
            List<ParameterAddress> ParamsTs = new List<ParameterAddress>();
            foreach (Device device in ListDevices)                           //по всем устройствам
                //Только задействованные ТИ
                ParamsTs.AddRange(device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse).ToList());

            // Only groups flagged as TI take part. The IsTi check inside the loop repeats this
            // filter.
            List<Group> listGroups = _viewModel.GroupsSettings.Groups.Where(g => g.IsTi).ToList();
            foreach (Group group in listGroups)
            {
                if (group.IsTi)//если в группе ТИ
                {
                    // The grouping is by exact float equality, so 1.0 and 1.00001 form separate
                    // coefficient groups.
                    List<ParameterAddress> pArr = ParamsTs.Where(p => p.Group == group).ToList();    //копия ТИ из списка только из этой группы
                    List<IGrouping<float, ParameterAddress>> pArrKoeffs = pArr.GroupBy(p => p.Coeff).ToList();    //сгруппированная копия ТИ по коэффициентам
                    // grIndex indexes Group_descriptor, which has no entry for the last view-model
                    // group. A TI group in that position would fall outside the list.
                    int grIndex = _viewModel.GroupsSettings.Groups.IndexOf(group);

                    if (pArrKoeffs.Count > 0)
                    {
                        // Per-group mode (0) is chosen only when every used TI in the group has
                        // exactly the group's own coefficient. A mix, or any value differing from
                        // it, switches the group to per-parameter mode (1).
                        if (pArrKoeffs.Count == 1 && pArrKoeffs[0].Key == group.CoefTransformation)   //если во всей группе только общий коэффициент группы
                            _model.Group_descriptor[grIndex].float_for_everyone_param = 0;   //коэффициент из группы
                        else
                        {
                            _model.Group_descriptor[grIndex].float_for_everyone_param = 1;   //коэффициент из параметра

                            foreach (IGrouping<float, ParameterAddress> item in pArrKoeffs)  //по группам коэффициентов: item.Key - ключ
                            {
                                // A parameter coefficient of 0 means "use the group value", so the
                                // group coefficient is what goes into the shared table.
                                if (item.Key == 0)//если в группе встретился 0, то будет использоваться значение по 
                                {
                                    if (_model.Koeff.IndexOf(group.CoefTransformation) < 0) //умолчанию (из группы)
                                        _model.Koeff.Add(group.CoefTransformation);
                                }
                                else //если не 0
                                {
                                    // Koeff is shared across all groups and holds each distinct
                                    // value once. The resulting position is what the device stores
                                    // per parameter, so the order of entries matters.
                                    if (_model.Koeff.IndexOf(item.Key) < 0)        //если нет такого коэффициента, то
                                        _model.Koeff.Add(item.Key);         //добавляем им в базовый массив
                                }
                            }//WEN по группам коэффициентов
                        }
                    }
                    else
                        _model.Group_descriptor[grIndex].float_for_everyone_param = 0;   //коэффициент из группы
                }
            }

            //Ниже вычисления учитывают только Ti
            foreach (ParameterAddress par in ParamsTs)
            {
                // Only parameters with a real RTU address inside the 0x2000-entry table and with a
                // group get an index. 0xFFFF is the unassigned address.
                if (par.AddressesRtu[0] != 0xFFFF && par.AddressesRtu[0] < _model.indexKoeff_TI_parameters.Count && par.Group != null)
                {
                    // This relies on the same view-model group index lining up with
                    // Group_descriptor.
                    int grIndex = _viewModel.GroupsSettings.Groups.IndexOf(par.Group);
                    // Parameters in per-group mode keep 0xFF.
                    if (_model.Group_descriptor[grIndex].float_for_everyone_param != 0)//коэффициент из параметра
                    {
                        if (par.Coeff == 0)
                        {
                            int index = _model.Koeff.IndexOf(par.Group.CoefTransformation);
                            // The stored byte is the position in Koeff. For example, if Koeff is
                            // [1, 100, 40] and the group coefficient is 100, the stored byte is 1.
                            _model.indexKoeff_TI_parameters[par.AddressesRtu[0]] = (byte)index;
                        }
                        else
                        {
                            int index = _model.Koeff.IndexOf(par.Coeff);
                            _model.indexKoeff_TI_parameters[par.AddressesRtu[0]] = (byte)index;
                        }
                    }//если в группе коэффициенты берутся из параметра
                }
            }//WEN par
        }



        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsResetTimeout(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.TCP_without_receive_Timeout = gprs.common.TcpWithoutReceiveTimeout;
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsCsdGprs(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.csd_gprs = new Tcsd_gprs();
            mgprs.csd_gprs.default_USB_gsmU1 = gprs.modem.CsdGprs.DirectGSMDefault;
            mgprs.csd_gprs.enable_directGSM_485 = gprs.modem.CsdGprs.EnableDirectGSMto485;
            mgprs.csd_gprs.enable_log_ppp_packets = gprs.modem.CsdGprs.EnableLogPppPackets;
            mgprs.csd_gprs.enable_log_IPppp_packets = gprs.modem.CsdGprs.EnableLogIPpppPackets;
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsInfoString(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.string_of_location = gprs.common.StringOfLocation;
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsAuthorization(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.user_name_string = gprs.common.UserNameString;
            mgprs.password_string = gprs.common.PasswordString;
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsCommon(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.repeat_answer = gprs.modem.RepeatAnswer;
            // The command number is 1-based, so 0 means no command was selected, because IndexOf
            // returns -1.
            mgprs.reset_command = Convert.ToByte(gprs.commands.Commands.IndexOf(gprs.modem.ResetCommand) + 1);
            mgprs.BaudRateGSM = gprs.modem.BaudRateGsm;
            mgprs.TIMEOUT_TCP_MODBUS = gprs.modem.TimeoutTcpModbus;
            // The counts must match the lengths of the Answers, Commands and Messages collections
            // filled below.
            mgprs.numb_of_answer = (UInt16)gprs.commands.Answers.Count;              //колличество действительных ответов
            mgprs.numb_of_command = (UInt16)gprs.commands.Commands.Count;            //колличество действительных команд
            mgprs.numb_of_message = (UInt16)gprs.commands.Messages.Count;           //колличество действительных сообщений
            mgprs.shift_from_UTC = gprs.common.ShiftFromUTC;              //сдвиг от UTC (москва UTC + 3 часа)[час]
            mgprs.RING_timeout = gprs.modem.RingTimeout;                              //тайм-аут ожидания RING после АТD [с]
            // The NO CARRIER answer is also stored 1-based, with 0 when it is not in the answer
            // list.
            mgprs.NO_CARRIER_answer = Convert.ToByte(gprs.commands.Answers.IndexOf(gprs.modem.NoCarrierAnswer) + 1);   //номер ответа NO CARRIER
        }



        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsPing(TROM_gprs_settings mgprs, Gprs gprs)
        {
            // When ping settings are absent, Ping stays at whatever the new TROM_gprs_settings
            // holds.
            if (gprs.ping != null)
            {
                mgprs.Ping = new TPing();
                mgprs.Ping.enable_PING = Convert.ToByte(gprs.ping.EnablePing);
                // The stored values are offsets from each field's minimum. For example, a ping
                // time of 1 is stored as 0, and a wait time of 5 seconds is stored as 0.
                mgprs.Ping.ping_time = (byte)(gprs.ping.PingTime - 1);                          //тонкость! в мс. от 1 до 255 мин
                mgprs.Ping.ping_wait_time = (byte)(gprs.ping.PingWaitTime - 5);                  //тонкость! в сек. от 5 до 260 с
                // The unanswered-ping count is stored in steps of 5 above 3. For example, 28 is
                // stored as (28-3)/5 = 5, and values in between round down.
                mgprs.Ping.unanswer_ping = (byte)((gprs.ping.UnanswerPing - 3) / 5);             //тонкость! в неответах на PING. от 3 до 258
                mgprs.Ping.progressive_reset = Convert.ToByte(gprs.ping.ProgressiveReset);
                mgprs.Ping.reset_time = (byte)(gprs.ping.ResetTime - 1);                       //тонкость! в часах. от 1 до 255
                mgprs.Ping.PING_adr = new IpAddress2();
                mgprs.Ping.PING_adr.IPstring = gprs.ping.IpPing.IPstring;
            }
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsWismo(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.programming_Wismo = new Tprogramming_Wismo();
            mgprs.programming_Wismo.PPP_state = gprs.commands.States.PPPState;
            mgprs.programming_Wismo.RING_state = gprs.commands.States.RINGState;
            mgprs.programming_Wismo.close_soket = gprs.commands.States.CloseSocketState;
            mgprs.programming_Wismo.wait_Ring_state = gprs.commands.States.WaitRingState;
            mgprs.programming_Wismo.timeout_min = gprs.commands.States.Timeout;
            mgprs.programming_Wismo.command_doing = new System.Collections.ObjectModel.ObservableCollection<byte>();
            // The state table always has 32 slots. Each state stores its command's 1-based number
            // (0 if the command is missing), and unused slots hold 0xFF.
            for (int i = 0; i < 32; i++)
                if (i < gprs.commands.States.states.Count)
                    mgprs.programming_Wismo.command_doing.Add((byte)(gprs.commands.Commands.IndexOf(gprs.commands.States.states[i].Command) + 1));
                else
                    mgprs.programming_Wismo.command_doing.Add(0xFF);
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsAnswers(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.Answers = new System.Collections.ObjectModel.ObservableCollection<TAnswer>();
            for (int i = 0; i < gprs.commands.Answers.Count; i++)
            {
                TAnswer answ = new TAnswer();
                answ.answer_rec = gprs.commands.Answers[i].Name;
                mgprs.Answers.Add(answ);
            }
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsCommands(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.Commands = new System.Collections.ObjectModel.ObservableCollection<TCommand>();
            for (int i = 0; i < gprs.commands.Commands.Count; i++)
            {
                TCommand comm = new TCommand();
                comm.command_send = gprs.commands.Commands[i].Name;
                comm.count_to_reset = gprs.commands.Commands[i].CountToReset;
                comm.command_timeout = gprs.commands.Commands[i].Timeout;
                comm.select_next_state = new System.Collections.ObjectModel.ObservableCollection<Tselect_state_sokets>();
                for (int j = 0; j < gprs.commands.Commands[i].SocketNextStates.Count; j++)
                {
                    Tselect_state_sokets select_state = new Tselect_state_sokets();
                    // The answer reference is 1-based, with 0 when the answer is not in the list.
                    select_state.num_answer = Convert.ToByte(gprs.commands.Answers.IndexOf(gprs.commands.Commands[i].SocketNextStates[j].Answer) + 1);
                    select_state.time_to_next_command = gprs.commands.Commands[i].SocketNextStates[j].TimeToNextCommand;
                    select_state.new_status = gprs.commands.Commands[i].SocketNextStates[j].NewStatus;
                    comm.select_next_state.Add(select_state);
                }
                mgprs.Commands.Add(comm);
            }
        }

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprsMessages(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.Messages = new System.Collections.ObjectModel.ObservableCollection<TMessage>();
            for (int i = 0; i < gprs.commands.Messages.Count; i++)
            {
                TMessage mes = new TMessage();
                mes.Mess.answer_rec = gprs.commands.Messages[i].Name;
                mes.new_status = gprs.commands.Messages[i].NewStatus;
                mes.message_timeout = gprs.commands.Messages[i].Timeout;
                mgprs.Messages.Add(mes);
            }
        }    

        /// <summary>
        /// Метод преобразует модель отображения во внутреннюю модель устройства для GPRS
        /// </summary>
        public virtual void VModelToModelGprs()
        {
            _model.gprs_settings = new TROM_gprs_settings();
            // Only the first GPRS settings entry is used. First() throws if the collection is
            // empty.
            Gprs gprs = _viewModel.GprsSettings.First();
            VModelToModelGprsResetTimeout(_model.gprs_settings, gprs);
            VModelToModelGprsCsdGprs(_model.gprs_settings, gprs);
            VModelToModelGprsInfoString(_model.gprs_settings, gprs);
            VModelToModelGprsAuthorization(_model.gprs_settings, gprs);
            VModelToModelGprsCommon(_model.gprs_settings, gprs);
            VModelToModelGprsPing(_model.gprs_settings, gprs);
            VModelToModelGprsWismo(_model.gprs_settings, gprs);
            VModelToModelGprsAnswers(_model.gprs_settings, gprs);
            VModelToModelGprsCommands(_model.gprs_settings, gprs);
            VModelToModelGprsMessages(_model.gprs_settings, gprs); 
        }        
        #endregion
        #region Методы очистки и формирования Узлов

        /// <summary>
        /// Метод очищает и формирует список узлов верхнего уровня
        /// </summary>
        public virtual void CreateNodes()
        {
            // Nodes are cleared first so that repeated calls do not duplicate the tree. The calls
            // below fix the top-level order of the tree.
            _viewModel.Nodes.Clear();
            _viewModel.CreateNodes_Common();
            _viewModel.CreateNodes_Network();
            _viewModel.CreateNodes_Gprs();
            _viewModel.CreateNodes_RS485();
            _viewModel.CreateNodes_Groups();
            _viewModel.CreateNodes_Devices();            
            _viewModel.CreateNodes_Channels();               
        }
        #endregion
    }
}
