/*
 * Builds the default configuration model for the EncsGT device. Init puts a fresh EncsGTModel in
 * the inherited _model field, and InitList fills it one section at a time: version info, timing
 * values, CSD/GPRS flags, description text, login, the Wismo state table, the lists of answers,
 * commands and messages. Every Init* method writes through _model, so it relies on Init having
 * assigned it first. The modem setup is a set of cross-referenced tables: transitions name answer
 * numbers and target states, and the Wismo fields name some of those states. Because the methods
 * are virtual, a subclass can replace one section or change the sequence.
 */
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    public class EncsGTV0Initializer : EncsGTInitializer
    {
        /// <summary>
        /// Each call builds a new model. _model is overwritten, so one initializer must not be
        /// shared across concurrent calls.
        /// </summary>
        public override EncsGTModel Init()
        {
            // Init makes a new object on every call, so a model returned earlier is not changed by
            // later calls. Those calls write only to the new _model.
            _model = new EncsGTModel();
            // None of the sections shown here reads a value that another section set. The order
            // matters only to subclasses whose overrides depend on it.
            InitList();
            return _model;
        }

        /// <summary>
        /// An override that leaves out a section leaves those fields with whatever EncsGTModel's
        /// constructor gives them.
        /// </summary>
        public virtual void InitList()
        {
            InitInfo();
            InitCommon();
            InitCsdGprs();
            InitInfoString();
            InitAutentification();
            InitWismo();
            InitAnswers();
            InitCommands();
            InitMessages();
        }

        public virtual void InitInfo()
        {
            // Both objects carry the same version, 26.1.1.0. The date comes from DateTime.Now, so
            // each model is stamped with the local time at which Init ran, and two models built at
            // different times differ in this field.
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(26, 1, 1, 0), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(26, 1, 1, 0));
        }

        public virtual void InitCommon()
        {
            // 20 minutes in milliseconds: 20 * 60 * 1000 = 1200000.
            _model.TCP_without_receive_Timeout = 20 * 60 * 1000;
            _model.repeat_answer = 3;
            _model.reset_command = 2;
            _model.BaudRateGSM = 19200;
            _model.TIMEOUT_TCP_MODBUS = 50000;
            _model.shift_from_UTC = 3;
            _model.RING_timeout = 60;
            _model.NO_CARRIER_answer = 3;
        }

        public virtual void InitCsdGprs()
        {
            // A new Tcsd_gprs replaces whatever object the model's constructor may have created.
            // The four flags are then set on that new object.
            _model.csd_gprs = new Tcsd_gprs();
            _model.csd_gprs.select0506_skvoznoi = false;
            _model.csd_gprs.enable_directGSM_485 = true;
            _model.csd_gprs.enable_log_ppp_packets = true;
            _model.csd_gprs.enable_log_IPppp_packets = true;
        }

        public virtual void InitInfoString()
        {
            // The text comes from the localized resources, so it follows the culture in effect
            // when Init runs.
            _model.string_of_location = Properties.Localization.DefaultConfigurationDescription;
        }

        public virtual void InitAutentification()
        {
            _model.user_name_string = "None";
            _model.password_string = "";
        }

        /// <summary>
        /// The state numbers here must match indices in the state table built by command_doing.
        /// </summary>
        public virtual void InitWismo()
        {
            _model.programming_Wismo = new Tprogramming_Wismo();
            // 6 is the state that the dial command's CONNECT transition leads to, and 17 is the
            // target of the CONNECT transition on ATA. These values and the targets in
            // InitCommands must be changed together.
            _model.programming_Wismo.PPP_state = 6;
            _model.programming_Wismo.RING_state = 17;
            _model.programming_Wismo.close_soket = 7;
            _model.programming_Wismo.wait_Ring_state = 11;
            _model.programming_Wismo.timeout_min = 10;

            // State table of 32 entries, one per state (max_state_of_soket = 32). The trailing 2s
            // fill the unused states.
            _model.programming_Wismo.command_doing = new ObservableCollection<byte>();
            // Entries are added in state order, so inserting or removing one shifts the meaning of
            // every later entry.
            _model.programming_Wismo.command_doing.Add(1);
            _model.programming_Wismo.command_doing.Add(5);
            _model.programming_Wismo.command_doing.Add(4);
            _model.programming_Wismo.command_doing.Add(6);
            _model.programming_Wismo.command_doing.Add(7);
            _model.programming_Wismo.command_doing.Add(0);
            _model.programming_Wismo.command_doing.Add(13);
            _model.programming_Wismo.command_doing.Add(3);
            _model.programming_Wismo.command_doing.Add(8);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(14);
            _model.programming_Wismo.command_doing.Add(9);
            _model.programming_Wismo.command_doing.Add(10);
            _model.programming_Wismo.command_doing.Add(11);
            _model.programming_Wismo.command_doing.Add(0);
            _model.programming_Wismo.command_doing.Add(12);
            _model.programming_Wismo.command_doing.Add(0);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
            _model.programming_Wismo.command_doing.Add(2);
        }

        /// <summary>
        /// numb_of_answer must equal the number of Answers added (4). Answer numbers in transitions
        /// refer to this list, apparently 1-based (1 is "OK").
        /// </summary>
        public virtual void InitAnswers()
        {
            // Nothing in this code ties the count to the list, so it must be updated by hand
            // whenever an answer is added or removed.
            _model.numb_of_answer = 4;
            _model.Answers = new ObservableCollection<TAnswer>();
            // Inserting an answer in the middle renumbers the answers after it. That would change
            // what the answer numbers in InitCommands select, such as the 2 in the dial command's
            // (2, 0, 6) transition.
            _model.Answers.Add(new TAnswer("OK"));
            _model.Answers.Add(new TAnswer("CONNECT"));
            _model.Answers.Add(new TAnswer("NO CARRIER"));
            _model.Answers.Add(new TAnswer("ERROR"));
        }

        /// <summary>
        /// numb_of_command must equal the number of Commands added (14). Each command's transition
        /// list ends with a (0, 0, x) entry as the fallback.
        /// </summary>
        public virtual void InitCommands()
        {
            _model.numb_of_command = 14;
            _model.Commands = new ObservableCollection<TCommand>();
            // The variable is reused for every command, but each block assigns a new TCommand
            // before touching it. Reassigning the variable does not alter a command already added
            // to the list.
            TCommand tempCommand;
            // Each block follows the same sequence. It creates the command, appends its
            // transitions from specific to fallback, and only then adds it to Commands.
            tempCommand = new TCommand("ATE0V1&S1&D1&C1", 3, 3);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(1, 0, 2));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            tempCommand = new TCommand("R", 0, 40);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 1));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            // The escape string appears twice in this list, here leading to state 9 and further
            // down to state 13. The two entries are distinct because their later transitions lead
            // to different states.
            tempCommand = new TCommand("+++", 0, 1);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 9));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            // ATS0=0 also appears twice, once leading to state 4 and once to state 15, for the
            // same reason as the repeated escape string.
            tempCommand = new TCommand("ATS0=0", 3, 3);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(1, 0, 4));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            tempCommand = new TCommand("AT^SXRAT=1,0", 3, 3);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(1, 0, 3));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            tempCommand = new TCommand("AT+CGDCONT=1,\"IP\",\"fixed.IP\"", 3, 5);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(1, 0, 5));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            tempCommand = new TCommand("ATDT*99***1#", 3, 60);
            // The dial command has two outcomes: answer 2 ("CONNECT") leads to state 6, and answer
            // 3 ("NO CARRIER") leads to state 9.
            tempCommand.select_next_state.Add(new Tselect_state_sokets(2, 0, 6));
            // Transitions are listed before the (0, 0, 0) entry, so a specific answer takes
            // precedence over the fallback.
            tempCommand.select_next_state.Add(new Tselect_state_sokets(3, 0, 9));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            tempCommand = new TCommand("ATH", 3, 20);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(1, 0, 10));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            tempCommand = new TCommand("+++", 0, 2);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 13));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            tempCommand = new TCommand("ATH", 3, 10);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(1, 0, 14));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            tempCommand = new TCommand("ATS0=0", 3, 3);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(1, 0, 15));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            // ATA checks three answers. CONNECT (2) leads to 17, which matches RING_state. NO
            // CARRIER (3) leads to 13, and ERROR (4) leads to 8.
            tempCommand = new TCommand("ATA", 2, 40);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(2, 0, 17));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(3, 0, 13));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(4, 0, 8));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 0));
            _model.Commands.Add(tempCommand);

            // A command with an empty send string only waits. Answer 3 after 1 time unit branches
            // away, otherwise the fallback state is taken.
            tempCommand = new TCommand("", 0, 5);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(3, 1, 9));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 8));
            _model.Commands.Add(tempCommand);

            // This entry follows the same pattern as the previous waiting command. Here answer 3
            // leads to state 13 and the fallback leads to state 12.
            tempCommand = new TCommand("", 0, 5);
            tempCommand.select_next_state.Add(new Tselect_state_sokets(3, 1, 13));
            tempCommand.select_next_state.Add(new Tselect_state_sokets(0, 0, 12));
            _model.Commands.Add(tempCommand);
        }

        /// <summary>
        /// numb_of_message must equal the number of Messages added (3).
        /// </summary>
        public virtual void InitMessages()
        {
            // As with the answers and commands, the count is kept separately from the list and
            // must match the three messages added below.
            _model.numb_of_message = 3;
            _model.Messages = new ObservableCollection<TMessage>();
            // Each message carries its own TAnswer instance built from the same text as the
            // entries in Answers. It is not a reference to an item in that list.
            _model.Messages.Add(new TMessage(new TAnswer("NO CARRIER"), 7, 1));
            _model.Messages.Add(new TMessage(new TAnswer("RING"), 16, 0));
            // Status 255 is the byte maximum. This code does not show how the device treats it.
            _model.Messages.Add(new TMessage(new TAnswer("*PSSTK:"), 255, 40));
        }
    }
}
