/*
 * Holds modem-level settings: CsdGprs, baud rate, several timeouts, RepeatAnswer, and references
 * to a reset command and a NoCarrierAnswer. Each numeric value has a string twin for text input
 * that converts through InputValueValidator and assigns back through the numeric setter, so both
 * notifications fire. ResetCommand and NoCarrierAnswer point into the GprsCommands lists, which
 * repoint them when their target is removed.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsModem : NotifyPropertyChanged
{
    private GprsCsdGprs _csdGprs;

    private byte _repeatAnswer;

    private GprsCommand _resetCommand;

    private ushort _tcpRetransmissionTimeout;

    private uint _baudRateGsm;
    private uint _timeoutTcpModbus;

    private byte _ringTimeout;

    private GprsAnswer _noCarrierAnswer;

    private Encm3V5ViewModel _viewModel { get; set; }

    public GprsCsdGprs CsdGprs
    {
        get => _csdGprs;
        set
        {
            _csdGprs = value;
            OnPropertyChanged("CsdGprs");
        }
    }

    public byte RepeatAnswer
    {
        get => _repeatAnswer;
        set
        {
            _repeatAnswer = value;
            OnPropertyChanged("RepeatAnswer");
            OnPropertyChanged("RepeatAnswerString");
        }
    }

    public string RepeatAnswerString
    {
        get => RepeatAnswer.ToString();
        set
        {
            RepeatAnswer = InputValueValidator.ConvertToByteValid(value, RepeatAnswer);
            OnPropertyChanged("RepeatAnswerString");
        }
    }

    public GprsCommand ResetCommand
    {
        get => _resetCommand;
        set
        {
            _resetCommand = value;
            OnPropertyChanged("ResetCommand");
        }
    }

    /// <summary>
    /// This is evaluated on each read by the feature check against the view model passed to the
    /// constructor.
    /// </summary>
    public bool TcpRetransmissionTimeoutAvailable => Encm3V5Features.Modem_TcpRetransmissionTimeout_IsSupport(_viewModel);

    public string TcpRetransmissionTimeoutDescription => Localization.ModemTcpRetransmissionTimeoutDescription;

    public string TcpRetransmissionTimeoutToolTip => TcpRetransmissionTimeoutDescription;

    public ushort TcpRetransmissionTimeout
    {
        get => _tcpRetransmissionTimeout;
        set
        {
            // The value is clamped to 1000..25000: 500 becomes 1000, 30000 becomes 25000, and 5000
            // is kept.
            _tcpRetransmissionTimeout = ((value < 1000) ? ((ushort)1000) : ((value <= 25000) ? value : ((ushort)25000)));
            OnPropertyChanged("TcpRetransmissionTimeout");
            OnPropertyChanged("TcpRetransmissionTimeoutString");
        }
    }

    public string TcpRetransmissionTimeoutString
    {
        get => TcpRetransmissionTimeout.ToString();
        set
        {
            // The converted text also passes through the clamp, so after typing 200 the string
            // reads back as 1000.
            TcpRetransmissionTimeout = InputValueValidator.ConvertToUint16Valid(value, TcpRetransmissionTimeout);
            OnPropertyChanged("TcpRetransmissionTimeoutString");
        }
    }

    public uint[] BaudRateGsmArray { get; set; }

    public uint BaudRateGsm
    {
        get => _baudRateGsm;
        set
        {
            _baudRateGsm = value;
            OnPropertyChanged("BaudRateGsm");
        }
    }

    public uint TimeoutTcpModbus
    {
        get => _timeoutTcpModbus;
        set
        {
            _timeoutTcpModbus = value;
            OnPropertyChanged("TimeoutTcpModbus");
            OnPropertyChanged("TimeoutTcpModbusString");
        }
    }

    public string TimeoutTcpModbusString
    {
        get => TimeoutTcpModbus.ToString();
        set
        {
            // The 32-bit converter is used because TimeoutTcpModbus is a uint, unlike the 16-bit
            // and byte fields.
            TimeoutTcpModbus = InputValueValidator.ConvertToUint32Valid(value, TimeoutTcpModbus);
            OnPropertyChanged("TimeoutTcpModbusString");
        }
    }
    
    public byte RingTimeout
    {
        get => _ringTimeout;
        set
        {
            _ringTimeout = value;
            OnPropertyChanged("RingTimeout");
            OnPropertyChanged("RingTimeoutString");
        }
    }

    public string RingTimeoutString
    {
        get => RingTimeout.ToString();
        set
        {
            RingTimeout = InputValueValidator.ConvertToByteValid(value, RingTimeout);
            OnPropertyChanged("RingTimeoutString");
        }
    }

    public GprsAnswer NoCarrierAnswer
    {
        get => _noCarrierAnswer;
        set
        {
            _noCarrierAnswer = value;
            OnPropertyChanged("NoCarrierAnswer");
        }
    }

    /// <summary>
    /// Only the view model is stored; every other field keeps its default until it is set.
    /// </summary>
    public GprsModem(Encm3V5ViewModel viewModel)
    {
        _viewModel = viewModel;
    }
}
