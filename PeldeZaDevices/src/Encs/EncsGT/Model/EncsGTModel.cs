/*
 * Defines the EncsGT settings model and its nested record types as data contracts, so
 * DataContractJsonSerializer can write and read them as JSON. EncsGTModel holds scalar settings
 * plus nested Ping, csd_gprs and programming_Wismo blocks, and lists of answers, commands and
 * messages. Each TCommand carries Tselect_state_sokets entries, each with num_answer, a delay and
 * a new status. Constructors set defaults only for objects created in code. The data-contract
 * serializer builds objects without running constructors, so members missing from the JSON stay
 * null or zero.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    [DataContract()]
    public class EncsGTModel : DeviceModel
    {
        [DataMember()]
        public UInt32 TCP_without_receive_Timeout
        {
            get;
            set;
        }
        [DataMember()]
        public Tcsd_gprs csd_gprs
        {
            get;
            set;
        }
        [DataMember()]
        public byte Reserv1
        {
            get;
            set;
        }
        [DataMember()]
        public string string_of_location
        {
            get;
            set;
        }
        [DataMember()]
        public string user_name_string
        {
            get;
            set;
        }
        [DataMember()]
        public string password_string
        {
            get;
            set;
        }
        [DataMember()]
        public UInt16 Reserv2
        {
            get;
            set;
        }
        [DataMember()]
        public byte repeat_answer
        {
            get;
            set;
        }
        [DataMember()]
        public byte reset_command
        {
            get;
            set;
        }
        [DataMember()]
        public UInt32 BaudRateGSM
        {
            get;
            set;
        }
        [DataMember()]
        public UInt32 TIMEOUT_TCP_MODBUS
        {
            get;
            set;
        }
        [DataMember()]
        public UInt16 numb_of_answer
        {
            get;
            set;
        }
        [DataMember()]
        public UInt16 numb_of_command
        {
            get;
            set;
        }
        [DataMember()]
        public UInt16 numb_of_message
        {
            get;
            set;
        }
        /// <summary>
        /// Signed, so negative offsets can be stored.
        /// </summary>
        [DataMember()]
        public Int16 shift_from_UTC
        {
            get;
            set;
        }
        [DataMember()]
        public TPing Ping
        {
            get;
            set;
        }
        [DataMember()]
        public byte RING_timeout
        {
            get;
            set;
        }
        [DataMember()]
        public byte NO_CARRIER_answer
        {
            get;
            set;
        }
        [DataMember()]
        public Tprogramming_Wismo programming_Wismo
        {
            get;
            set;
        }
        /// <summary>
        /// The three lists are ObservableCollection, so bound views see additions and removals. The
        /// EncsGTModel constructor creates none of them, so each stays null until an initializer,
        /// parser or deserializer sets it.
        /// </summary>
        [DataMember()]
        public ObservableCollection<TAnswer> Answers
        {
            get;
            set;
        }
        [DataMember()]
        public ObservableCollection<TCommand> Commands
        {
            get;
            set;
        }
        [DataMember()]
        public ObservableCollection<TMessage> Messages
        {
            get;
            set;
        }

        /// <summary>
        /// Stamps device version (26, 0, 0, 1) and today's date, passed as day, month, year.
        /// EncsGTV1Initializer.InitInfo later replaces both with version (26, 1, 1, 1), and id 26
        /// is the value EncsGTDriver.InitDriver accepts.
        /// </summary>
        public EncsGTModel()
            : base()
        {
            deviceInfo = new DeviceInfo(new DeviceVersion(26, 0, 0, 1), new DeviceDate((UInt32)DateTime.Now.Day, (UInt32)DateTime.Now.Month, (UInt32)DateTime.Now.Year));
        }
    }

    [DataContract()]
    public class Tabout_encs
    {
        [DataMember()]
        public DeviceVersion version { get; set; }
        [DataMember()]
        public DeviceDate Date { get; set; }

        /// <summary>
        /// Formats through Date, so Date must be non-null. Both constructors set it, but JSON
        /// without a Date leaves it null.
        /// </summary>
        public string DateString { get { return Date.ToString(); } }

        #region Constructors
        public Tabout_encs()
        {
            version = new DeviceVersion();
            Date = new DeviceDate();
        }

        public Tabout_encs(DeviceVersion ver, DeviceDate date)
        {
            version = ver;
            Date = date;
        }
        #endregion
    }
    [DataContract()]
    public class TAnswer
    {
        [DataMember()]
        public string answer_rec { get; set; }

        #region Constructors        
        /// <summary>
        /// Uses an empty string rather than null.
        /// </summary>
        public TAnswer()
        {
            answer_rec = "";
        }

        public TAnswer(string rec)
        {
            answer_rec = rec;
        }
        #endregion
    }
    [DataContract()]
    public class TCommand
    {
        /// <summary>
        /// A constant on the type, not part of the serialized data.
        /// </summary>
        public const byte max_number_of_responses = 10;

        [DataMember()]
        public string command_send
        {
            get;
            set;
        }
        [DataMember()]
        public byte count_to_reset
        {
            get;
            set;
        }
        [DataMember()]
        public UInt16 command_timeout
        {
            get;
            set;
        }
        /// <summary>
        /// Only the three-argument constructor creates this list; the parameterless one leaves it
        /// null.
        /// </summary>
        [DataMember()]
        public ObservableCollection<Tselect_state_sokets> select_next_state
        {
            get;
            set;
        }

        public TCommand()
        {
        }

        public TCommand(string send, byte _count_to_reset, UInt16 timeout)
        {
            command_send = send;
            count_to_reset = _count_to_reset;
            command_timeout = timeout;
            select_next_state = new ObservableCollection<Tselect_state_sokets>();
        }
    }
    /// <summary>
    /// Four independent flags, serialized as one nested object under EncsGTModel.csd_gprs.
    /// </summary>
    [DataContract()]
    public class Tcsd_gprs
    {
        [DataMember()]
        public bool select0506_skvoznoi
        {
            get;
            set;
        }
        [DataMember()]
        public bool enable_directGSM_485
        {
            get;
            set;
        }
        [DataMember()]
        public bool enable_log_ppp_packets
            {
                get;
                set;
            }
        [DataMember()]
        public bool enable_log_IPppp_packets
            {
                get;
                set;
            }
    }
    [DataContract()]
    public class TMessage
    {
        [DataMember()]
        public TAnswer Mess
        {
            get;
            set;
        }
        [DataMember()]
        public byte new_status
        {
            get;
            set;
        }
        [DataMember()]
        public UInt16 message_timeout
        {
            get;
            set;
        }

        /// <summary>
        /// Supplies an empty TAnswer so Mess is not null for objects created in code.
        /// </summary>
        public TMessage()
        {
            Mess = new TAnswer();
        }

        public TMessage(TAnswer mess, byte status, UInt16 timeout)
        {
            Mess = mess;
            new_status = status;
            message_timeout = timeout;
        }
    }
    [DataContract()]
    public class Tprogramming_Wismo
    {
        /// <summary>
        /// A constant on the type and not serialized, unlike the DataMember properties.
        /// </summary>
        public const byte max_state_of_soket = 32;
        [DataMember()]
        public byte PPP_state
        {
            get;
            set;
        }
        [DataMember()]
        public byte RING_state
        {
            get;
            set;
        }
        [DataMember()]
        public byte close_soket
        {
            get;
            set;
        }
        [DataMember()]
        public byte wait_Ring_state
        {
            get;
            set;
        }
        [DataMember()]
        public UInt16 timeout_min
        {
            get;
            set;
        }
        [DataMember()]
        public ObservableCollection<byte> command_doing
        {
            get;
            set;
        }

        /// <summary>
        /// Creates command_doing empty so bytes can be appended at once.
        /// </summary>
        public Tprogramming_Wismo()
        {
            command_doing = new ObservableCollection<byte>();
        }
    }
    [DataContract()]
    public class Tselect_state_sokets
    {
        [DataMember()]
        public byte num_answer
        {
            get;
            set;
        }
        [DataMember()]
        public UInt16 time_to_next_command
        {
            get;
            set;
        }
        [DataMember()]
        public byte new_status
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves num_answer, time_to_next_command and new_status at zero.
        /// </summary>
        public Tselect_state_sokets()
        {
        }

        public Tselect_state_sokets(byte num, UInt16 time, byte status)
        {
            num_answer = num;
            time_to_next_command = time;
            new_status = status;
        }
    }
}
