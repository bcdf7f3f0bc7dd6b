/*
 * Maps an EncsGT device configuration between its stored model and its editable view model, in
 * both directions. Parse with only a model sets reCreate and fills a fresh view model, so each
 * ModelToVModel step creates new settings objects and collections, and CreateNodes rebuilds the
 * node tree. Parse with an existing view model and reCreate false reuses those objects and clears
 * and refills their collections. ModelToVModel and VModelToModel run fixed sequences of virtual
 * steps that subclasses can override or extend. Answers, commands and states refer to each other
 * by 1-based position, where 0 means none, and each direction converts between those numbers and
 * object references.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encs.EncsGT.Model;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.EncsGT
{
    public class EncsGTV0Parser : EncsGTParser
	{
        /// <summary>
        /// True makes the ModelToVModel steps build new view-model objects and makes Parse call
        /// CreateNodes; false makes them reuse the objects already on the view model. A new parser
        /// has it false until Parse(EncsGTModel) sets it.
        /// </summary>
        protected bool reCreate;

        /// <summary>
        /// Entry point for a first load: with reCreate set, the empty view model gets every
        /// settings object, collection and node created from the model.
        /// </summary>
        public override EncsGTViewModel Parse(EncsGTModel model)
        {
            reCreate = true;
            return Parse(new EncsGTViewModel(), model);
        }

        /// <summary>
        /// Stores both objects in the shared fields that every step reads, then copies model to
        /// view model. Without reCreate the view model must already hold commonSettings,
        /// commandsSettings, modemSettings and statesSettings, because the steps write into them
        /// and clear their collections instead of creating them.
        /// </summary>
        public override EncsGTViewModel Parse(EncsGTViewModel viewModel, EncsGTModel model)
        {
            _model = model;
            _viewModel = viewModel;
            ModelToVModel();
            if (reCreate)
                CreateNodes();
            return _viewModel;
        }

        /// <summary>
        /// Order matters: command settings must come before modem settings and states, because
        /// those look up answers and commands by number in the lists that
        /// ModelToVModelCommandSettings has just filled.
        /// </summary>
        public virtual void ModelToVModel()
        {
            ModelToVModelInfo();
            ModelToVModelCommon();
            ModelToVModelCommandSettings();
            ModelToVModelModemSettings();
            ModelToVModelStates();
        }

        /// <summary>
        /// Starts from the initializer's model, so any field that VModelToModel does not write
        /// keeps the initializer's value; the rest is overwritten from the view model.
        /// </summary>
        public override EncsGTModel Parse(EncsGTViewModel viewModel, EncsGTInitializer initializer)
        {
            _viewModel = viewModel;
            _model = initializer.Init();
            VModelToModel();
            return _model;
        }

        public virtual void VModelToModel()
        {
            VModelToModelVersion();
            VModelToModelResetTimeout();
            VModelToModelCsdGprs();
            VModelToModelInfoString();
            VModelToModelAuthorization();
            VModelToModelCommon();
            VModelToModelWismo();
            VModelToModelAnswers();
            VModelToModelCommands();
            VModelToModelMessages();
        }

        public virtual void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;
            _viewModel.UpdateDeviceInfo();
            // The driver, and so the displayed device name, is chosen by the firmware version
            // number cast to EncsGTVersion.
            _viewModel.DeviceName = EncsGTDriver.GetDriver((EncsGTVersion)_model.deviceInfo.version.ver_proshivka).DeviceName;
            _viewModel.DeviceVersion = string.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);
            // Without saved device information a new record is built from the version, serial
            // number and device id, and a zero device id is replaced with a fixed default.
            if (_model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new DeviceInformation(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                if (_viewModel.deviceInformation.deviceId == 0)
                    _viewModel.deviceInformation.deviceId = 0x32F4EC3F;
            }
            else
            {
                _viewModel.deviceInformation = _model.deviceInformation;
            }
            _viewModel.UpdateDeviceVersion();
        }

        public virtual void ModelToVModelCommon()
        {
            // commonSettings gets a new instance bound to the view model only on recreate; its
            // fields are rewritten either way.
            if (reCreate)
            {
                _viewModel.commonSettings = new CommonSettings(_viewModel);
            }
            _viewModel.commonSettings.StringOfLocation = _model.string_of_location;
            _viewModel.commonSettings.PasswordString = _model.password_string;
            _viewModel.commonSettings.UserNameString = _model.user_name_string;
            _viewModel.commonSettings.ShiftFromUTC = _model.shift_from_UTC;
            _viewModel.commonSettings.TcpWithoutReceiveTimeout = _model.TCP_without_receive_Timeout;
        }

        public virtual void ModelToVModelCommandSettings()
        {
            if (reCreate)
                _viewModel.commandsSettings = new CommandsSettings(_viewModel);
            // Answers are filled first because ModelToVModelCommands links each next-state entry
            // to an answer already in that list.
            ModelToVModelAnswers();
            ModelToVModelCommands();
            ModelToVModelMessages();
        }

        public virtual void ModelToVModelAnswers()
        {
            // On recreate each list gets a new collection; otherwise the existing collection
            // object is kept, cleared and refilled.
            if (reCreate)
                _viewModel.commandsSettings.Answers = new System.Collections.ObjectModel.ObservableCollection<AnswerSettings>();
            else
                _viewModel.commandsSettings.Answers.Clear();
            for (int i = 0; i < _model.Answers.Count; i++)
            {
                var answer = new AnswerSettings(_model.Answers[i].answer_rec);
                _viewModel.commandsSettings.Answers.Add(answer);
            }
        }

        public virtual void ModelToVModelCommands()
        {
            if (reCreate)
                _viewModel.commandsSettings.Commands = new System.Collections.ObjectModel.ObservableCollection<CommandSettings>();
            else
                _viewModel.commandsSettings.Commands.Clear();
            for (int i = 0; i < _model.Commands.Count; i++)
            {
                var command = new CommandSettings(_viewModel);
                command.Name = _model.Commands[i].command_send;
                command.CountToReset = _model.Commands[i].count_to_reset;
                command.Timeout = _model.Commands[i].command_timeout;
                // A command's next-state list ends at the first entry whose num_answer is 0;
                // entries after it are ignored.
                for (int j = 0; j < _model.Commands[i].select_next_state.Count; j++)
                {
                    if (_model.Commands[i].select_next_state[j].num_answer == 0)
                        break;
                    var answerNum = _model.Commands[i].select_next_state[j].num_answer;
                    // num_answer is 1-based: with three answers, 2 links to Answers[1], while 4
                    // gives a null answer whose entry is still added.
                    var answer = (answerNum > 0) && ((answerNum - 1) < _viewModel.commandsSettings.Answers.Count) ? _viewModel.commandsSettings.Answers[answerNum - 1] : null;
                    var socket = new SocketNextState(answer, command);
                    socket.TimeToNextCommand = _model.Commands[i].select_next_state[j].time_to_next_command;
                    socket.NewStatus = _model.Commands[i].select_next_state[j].new_status;
                    command.SocketNextStates.Add(socket);
                }
                _viewModel.commandsSettings.Commands.Add(command);
            }

            // The flag is set when any command name, upper-cased, contains AT^SXRAT, so a
            // lower-case at^sxrat also counts.
            _viewModel.commonSettings.SxratVisibilityBoolean = _viewModel.commandsSettings.Commands.Count(x => x.Name.ToUpper().Contains("AT^SXRAT")) > 0;
        }

        public virtual void ModelToVModelMessages()
        {
            if (reCreate)
                _viewModel.commandsSettings.Messages = new System.Collections.ObjectModel.ObservableCollection<MessageSettings>();
            else
                _viewModel.commandsSettings.Messages.Clear();
            for (int i = 0; i < _model.Messages.Count; i++)
            {
                var message = new MessageSettings(_viewModel.commandsSettings);
                message.Name = _model.Messages[i].Mess.answer_rec;
                message.NewStatus = _model.Messages[i].new_status;
                message.Timeout = _model.Messages[i].message_timeout;
                _viewModel.commandsSettings.Messages.Add(message);
            }
        }

        public virtual void ModelToVModelModemSettings()
        {
            // Both objects are made only on recreate; otherwise the existing ones are overwritten
            // in place.
            if (reCreate)
                _viewModel.modemSettings = new ModemSettings();

            if (reCreate)
                _viewModel.modemSettings.csdGprsSettings = new CsdGprsSettings();
            _viewModel.modemSettings.csdGprsSettings.DirectGSMto485With0506 = _model.csd_gprs.select0506_skvoznoi;
            _viewModel.modemSettings.csdGprsSettings.EnableDirectGSMto485 = _model.csd_gprs.enable_directGSM_485;
            _viewModel.modemSettings.csdGprsSettings.EnableLogPppPackets = _model.csd_gprs.enable_log_ppp_packets;
            _viewModel.modemSettings.csdGprsSettings.EnableLogIPpppPackets = _model.csd_gprs.enable_log_IPppp_packets;

            _viewModel.modemSettings.RepeatAnswer = _model.repeat_answer;

            // reset_command is a 1-based command number: 0 or a number above the command count
            // leaves no reset command, while 2 picks Commands[1].
            _viewModel.modemSettings.ResetCommand = (_model.reset_command > 0) && (_model.reset_command <= _viewModel.commandsSettings.Commands.Count) ? _viewModel.commandsSettings.Commands[_model.reset_command - 1] : null;

            // The list of selectable GSM baud rates is replaced on every call, recreate or not.
            _viewModel.modemSettings.BaudRateGsmArray = new uint[] { 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 57600, 115200 };
            _viewModel.modemSettings.BaudRateGsm = _model.BaudRateGSM;

            _viewModel.modemSettings.TimeoutTcpModbus = _model.TIMEOUT_TCP_MODBUS;

            _viewModel.modemSettings.RingTimeout = _model.RING_timeout;
            // NO_CARRIER_answer follows the same 1-based rule against the answer list.
            _viewModel.modemSettings.NoCarrierAnswer = (_model.NO_CARRIER_answer > 0) && (_model.NO_CARRIER_answer <= _viewModel.commandsSettings.Answers.Count) ? _viewModel.commandsSettings.Answers[_model.NO_CARRIER_answer - 1] : null;

        }

        public virtual void ModelToVModelStates()
        {
            if (reCreate)
                _viewModel.commandsSettings.statesSettings = new StatesSettings();
            _viewModel.commandsSettings.statesSettings.PPPState = _model.programming_Wismo.PPP_state;
            _viewModel.commandsSettings.statesSettings.RINGState = _model.programming_Wismo.RING_state;
            _viewModel.commandsSettings.statesSettings.CloseSocketState = _model.programming_Wismo.close_soket;
            _viewModel.commandsSettings.statesSettings.WaitRingState = _model.programming_Wismo.wait_Ring_state;
            _viewModel.commandsSettings.statesSettings.Timeout = _model.programming_Wismo.timeout_min;
            if (reCreate)
                _viewModel.commandsSettings.statesSettings.states = new System.Collections.ObjectModel.ObservableCollection<StateSettings>();
            else
                _viewModel.commandsSettings.statesSettings.states.Clear();
            // The state list always gets EncsGTConstants.max_state_of_soket entries; slots past
            // the model's command_doing count are left without an index or command.
            for (int i = 0; i < EncsGTConstants.max_state_of_soket; i++)
            {
                var state = new StateSettings(_viewModel.commandsSettings);
                if (i < _model.programming_Wismo.command_doing.Count)
                {
                    state.Index = i + 1;
                    // A slot value is a 1-based command number; 0 or a value past the command
                    // count gives no command.
                    state.Command = (_model.programming_Wismo.command_doing[i] == 0) || (_model.programming_Wismo.command_doing[i] > _viewModel.commandsSettings.Commands.Count) ? null : _viewModel.commandsSettings.Commands[_model.programming_Wismo.command_doing[i] - 1];
                }
                _viewModel.commandsSettings.statesSettings.states.Add(state);
            }
        }

        /// <summary>
        /// Writes one state per command_doing slot: on recreate it appends new states, otherwise it
        /// updates states[i] in place, which needs the list to hold at least as many states as the
        /// model has slots.
        /// </summary>
        public virtual void ModelToVModelWismo()
        {
            for (int i = 0; i < _model.programming_Wismo.command_doing.Count; i++)
            {
                var state = new StateSettings(_viewModel.commandsSettings);

                if(!reCreate)
                {
                    state = _viewModel.commandsSettings.statesSettings.states[i];
                }

                state.Index = i + 1;
                state.Command = (_model.programming_Wismo.command_doing[i] == 0) || (_model.programming_Wismo.command_doing[i] > _viewModel.commandsSettings.Commands.Count) ? null : _viewModel.commandsSettings.Commands[_model.programming_Wismo.command_doing[i] - 1];
                if(reCreate)
                    _viewModel.commandsSettings.statesSettings.states.Add(state);
            }
        }

        public virtual void VModelToModelVersion()
        {
            // Copies the view model's deviceInfo first, then overwrites its version and DeviceID
            // from the edited deviceInformation.
            _model.deviceInfo = _viewModel.deviceInfo;
            _model.deviceInfo.version = _viewModel.deviceInformation.firmwareVersion;
            _model.deviceInfo.DeviceID = _viewModel.deviceInformation.deviceId;
            _model.SerialNumber = _viewModel.deviceInformation.serialNumber;
        }

        public virtual void VModelToModelResetTimeout()
        {
            _model.TCP_without_receive_Timeout = _viewModel.commonSettings.TcpWithoutReceiveTimeout;
        }

        public virtual void VModelToModelCsdGprs()
        {
            // A new Tcsd_gprs replaces the initializer's value, so fields other than these four
            // get the new object's defaults.
            _model.csd_gprs = new Tcsd_gprs();
            _model.csd_gprs.select0506_skvoznoi = _viewModel.modemSettings.csdGprsSettings.DirectGSMto485With0506;
            _model.csd_gprs.enable_directGSM_485 = _viewModel.modemSettings.csdGprsSettings.EnableDirectGSMto485;
            _model.csd_gprs.enable_log_ppp_packets = _viewModel.modemSettings.csdGprsSettings.EnableLogPppPackets;
            _model.csd_gprs.enable_log_IPppp_packets = _viewModel.modemSettings.csdGprsSettings.EnableLogIPpppPackets;
        }

        public virtual void VModelToModelInfoString()
        {
            _model.string_of_location = _viewModel.commonSettings.StringOfLocation;
        }

        public virtual void VModelToModelAuthorization()
        {
            _model.user_name_string = _viewModel.commonSettings.UserNameString;
            _model.password_string = _viewModel.commonSettings.PasswordString;
        }

        public virtual void VModelToModelCommon()
        {
            _model.repeat_answer = _viewModel.modemSettings.RepeatAnswer;
            // IndexOf gives -1 for a null or unlisted reset command, so +1 stores 0 for none and
            // the 1-based position otherwise; Convert.ToByte throws an OverflowException if the
            // position exceeds 255.
            _model.reset_command = System.Convert.ToByte(_viewModel.commandsSettings.Commands.IndexOf(_viewModel.modemSettings.ResetCommand) + 1);
            _model.BaudRateGSM = _viewModel.modemSettings.BaudRateGsm;

            _model.TIMEOUT_TCP_MODBUS = _viewModel.modemSettings.TimeoutTcpModbus;

            // The counts are cast to ushort and come from the same view-model collections that the
            // answer, command and message steps write out.
            _model.numb_of_answer = (ushort)_viewModel.commandsSettings.Answers.Count;
            _model.numb_of_command = (ushort)_viewModel.commandsSettings.Commands.Count;
            _model.numb_of_message = (ushort)_viewModel.commandsSettings.Messages.Count;
            _model.shift_from_UTC = _viewModel.commonSettings.ShiftFromUTC;

            _model.RING_timeout = _viewModel.modemSettings.RingTimeout;
            // Same 1-based rule as reset_command, against the answer list.
            _model.NO_CARRIER_answer = System.Convert.ToByte(_viewModel.commandsSettings.Answers.IndexOf(_viewModel.modemSettings.NoCarrierAnswer) + 1);
        }

        public virtual void VModelToModelWismo()
        {
            _model.programming_Wismo = new Tprogramming_Wismo();
            _model.programming_Wismo.PPP_state = _viewModel.commandsSettings.statesSettings.PPPState;
            _model.programming_Wismo.RING_state = _viewModel.commandsSettings.statesSettings.RINGState;
            _model.programming_Wismo.close_soket = _viewModel.commandsSettings.statesSettings.CloseSocketState;
            _model.programming_Wismo.wait_Ring_state = _viewModel.commandsSettings.statesSettings.WaitRingState;
            _model.programming_Wismo.timeout_min = _viewModel.commandsSettings.statesSettings.Timeout;
            _model.programming_Wismo.command_doing = new System.Collections.ObjectModel.ObservableCollection<byte>();
            // Always writes EncsGTConstants.max_state_of_soket bytes: each existing state stores
            // its command's 1-based position, or 0 when its command is null or not in the list,
            // and slots beyond the state count get 0xFF. When read back, 0xFF exceeds any command
            // count below 255 and gives no command.
            for (int i = 0; i < EncsGTConstants.max_state_of_soket; i++)
            {
                if (i < _viewModel.commandsSettings.statesSettings.states.Count)
                {
                    _model.programming_Wismo.command_doing.Add((byte)(_viewModel.commandsSettings.Commands.IndexOf(_viewModel.commandsSettings.statesSettings.states[i].Command) + 1));
                }
                else
                {
                    _model.programming_Wismo.command_doing.Add(0xFF);
                }
            }
        }

        public virtual void VModelToModelAnswers()
        {
            // The answer list is rebuilt from scratch, one TAnswer per view-model answer in the
            // same order, so these positions are the numbers that commands and NO_CARRIER_answer
            // refer to.
            _model.Answers = new System.Collections.ObjectModel.ObservableCollection<TAnswer>();
            for (int i = 0; i < _viewModel.commandsSettings.Answers.Count; i++)
            {
                var answer = new TAnswer();
                answer.answer_rec = _viewModel.commandsSettings.Answers[i].Name;
                _model.Answers.Add(answer);
            }
        }

        public virtual void VModelToModelCommands()
        {
            _model.Commands = new System.Collections.ObjectModel.ObservableCollection<TCommand>();
            for (int i = 0; i < _viewModel.commandsSettings.Commands.Count; i++)
            {
                var command = new TCommand();
                command.command_send = _viewModel.commandsSettings.Commands[i].Name;
                command.count_to_reset = _viewModel.commandsSettings.Commands[i].CountToReset;
                command.command_timeout = _viewModel.commandsSettings.Commands[i].Timeout;
                command.select_next_state = new System.Collections.ObjectModel.ObservableCollection<Tselect_state_sokets>();
                for (int j = 0; j < _viewModel.commandsSettings.Commands[i].SocketNextStates.Count; j++)
                {
                    var socket = new Tselect_state_sokets();

                    // An answer that is null or not in the list gives num_answer 0.
                    socket.num_answer = System.Convert.ToByte(_viewModel.commandsSettings.Answers.IndexOf(_viewModel.commandsSettings.Commands[i].SocketNextStates[j].Answer) + 1);
                    socket.time_to_next_command = _viewModel.commandsSettings.Commands[i].SocketNextStates[j].TimeToNextCommand;
                    socket.new_status = _viewModel.commandsSettings.Commands[i].SocketNextStates[j].NewStatus;
                    command.select_next_state.Add(socket);
                }
                // A default entry closes each list; ModelToVModelCommands stops reading at an
                // entry whose num_answer is 0.
                command.select_next_state.Add(new Tselect_state_sokets());
                _model.Commands.Add(command);
            }
        }

        public virtual void VModelToModelMessages()
        {
            // Message names go into Mess.answer_rec, the same field the reading side takes them
            // from.
            _model.Messages = new System.Collections.ObjectModel.ObservableCollection<TMessage>();
            for (int i = 0; i < _viewModel.commandsSettings.Messages.Count; i++)
            {
                var message = new TMessage();
                message.Mess.answer_rec = _viewModel.commandsSettings.Messages[i].Name;
                message.new_status = _viewModel.commandsSettings.Messages[i].NewStatus;
                message.message_timeout = _viewModel.commandsSettings.Messages[i].Timeout;
                _model.Messages.Add(message);
            }
        }

        /// <summary>
        /// Clears the view model's nodes and rebuilds them in the order common, modem, states;
        /// Parse calls it only on recreate.
        /// </summary>
        public virtual void CreateNodes()
        {
            _viewModel.Nodes.Clear();
            _viewModel.CreateNodes_Common();
            _viewModel.CreateNodes_Modem();
            _viewModel.CreateNodes_States();
        }
    }
}
