/*
 * Holds the view-model building blocks for a device settings editor. The descriptor types carry an
 * index and display text: two of them can re-announce their text to bindings, and two are plain
 * holders with no notification. The settings groups pair each numeric value with a string property
 * for text boxes. The string setter parses input through InputValueValidator and assigns the
 * numeric property, whose setter raises change events for both. NetWorkLan works only through its
 * owning Encs3mEXViewModel: its position in NetWorkLans.ListNetWorkLans drives its visibility,
 * name and reserving options, while IP and reserving edits push updates back into the view model's
 * channel and LAN collections.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PeldeZa.Properties;
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Тип группы
    /// </summary>
    public class ItemDescriptor : NotifyPropertyChanged
    {
        /// <summary>
        /// Индекс группы
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Краткое описание
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Полное описание
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public ItemDescriptor(int _index, string _shortDescription, string _description)
        {
            // The constructor stores values without raising change events, and the description
            // properties are auto-properties whose setters raise nothing.
            Index = _index;
            ShortDescription = _shortDescription;
            Description = _description;
        }

        /// <summary>
        /// Обновить описание
        /// </summary>
        public void UpdateDescription()
        {
            // Because ShortDescription and Description raise no events when set, a caller must
            // invoke this after replacing either text so bound views re-read both.
            OnPropertyChanged("ShortDescription");
            OnPropertyChanged("Description");
        }
    }


    /// <summary>
    /// Has the same shape as ItemDescriptor, with two byte indexes, SeqIndex and EnumIndex,
    /// alongside the int Index; it also needs UpdateDescription to refresh bound text.
    /// </summary>
    public class EnumDescriptor : NotifyPropertyChanged
    {
        /// <summary>
        /// Индекс последовательности
        /// </summary>
        public byte SeqIndex { get; set; }

        /// <summary>
        /// Индекс
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Индекс Enum
        /// </summary>
        public byte EnumIndex { get; set; }

        /// <summary>
        /// Краткое описание
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Полное описание
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public EnumDescriptor(byte _seqIndex, int _index, byte _enumIndex, string _shortDescription, string _description)
        {
            // Parameter order is seqIndex, index, enumIndex. A byte passed as index widens to int
            // implicitly, but an int variable cannot be passed as enumIndex without a cast, so
            // swapped arguments compile in only one direction.
            SeqIndex = _seqIndex;
            EnumIndex = _enumIndex;
            Index = _index;
            ShortDescription = _shortDescription;
            Description = _description;
        }

        /// <summary>
        /// Обновить описание
        /// </summary>
        public void UpdateDescription()
        {
            // As in ItemDescriptor, this is the only way the two text properties notify bindings.
            OnPropertyChanged("ShortDescription");
            OnPropertyChanged("Description");
        }
    }

    /// <summary>
    /// Описатель типа контролируемого устройства
    /// </summary>
    public class PollingDeviceDescriptor
    {
        /// <summary>
        /// Индекс типа КД
        /// </summary>
        public byte TypeIndex { get; set; }

        /// <summary>
        /// Тип КД
        /// </summary>
        public TypePollingDeviceEnum Type { get; set; }

        /// <summary>
        /// Описание типа КД
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="typeIndex">Индекс типа КД</param>
        /// <param name="type">Тип КД</param>
        /// <param name="description">Описание типа КД</param>
        public PollingDeviceDescriptor(byte typeIndex, TypePollingDeviceEnum type, string description)
        {
            // This is a plain holder with no change notification, so changing its properties after
            // a view has bound to it will not refresh that view.
            TypeIndex = typeIndex;
            Type = type;
            Description = description;
        }
    }

    /// <summary>
    /// Описатель типа кадров
    /// </summary>
    public class KadrTypeDescriptor
    {
        /// <summary>
        /// Тип кадра
        /// </summary>
        public KadrTypeEnum Type { get; set; }

        /// <summary>
        /// Тип группы
        /// </summary>
        public GroupTypeEnum GroupType { get; set; }

        /// <summary>
        /// Краткое описание типа кадров
        /// </summary>
        public byte ShortDescription { get; set; }

        /// <summary>
        /// Описание типа кадров
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_type">Тип кадра</param>
        /// <param name="_groupType">Тип группы</param>
        /// <param name="_shortDescription">Краткое описание типа кадров</param>
        /// <param name="_description">Описание типа кадров</param>
        public KadrTypeDescriptor(KadrTypeEnum _type, GroupTypeEnum _groupType, byte _shortDescription, string _description)
        {
            // Unlike the other descriptors, ShortDescription here is a byte, not text; like
            // PollingDeviceDescriptor, nothing here raises change events.
            Type = _type;
            GroupType = _groupType;
            ShortDescription = _shortDescription;
            Description = _description;
        }
    }

    /// <summary>
    /// Holds k, w and the T1–T3 values, each with a string mirror for text entry. k and w are never
    /// stored below 1, while T1–T3 accept any ushort from 0 to 65535. Has no summary comment.
    /// </summary>
    public class Iec104Settings: NotifyPropertyChanged
    {
        #region Name
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }
        #endregion

        #region KParameter
        private byte _k;
        public byte KParameter
        {
            get { return _k; }
            set
            {
                // Clamps the value to at least 1: assigning 0 stores 1, and 1..255 is kept.
                // KString is raised as well, so a text box showing "0" is redrawn as "1".
                _k = value >= 1 ? value : (byte)1;
                OnPropertyChanged("KParameter");
                OnPropertyChanged("KString");
            }
        }

        public string KString
        {
            get { return KParameter.ToString(); }
            set
            {
                // Passes the current KParameter as the second argument and routes the result
                // through the KParameter setter, so a parsed 0 is still raised to 1.
                KParameter = InputValueValidator.ConvertToByteValid(value, KParameter);
                OnPropertyChanged("KString");
            }
        }

        /// <summary>
        /// The label is the literal "k" and is not localized, unlike the tooltip beside it.
        /// </summary>
        public string KDescription => @"k";

        public string KToolTip => Localization.Iec104KParameter;
        #endregion

        #region WParameter
        private byte _w;
        public byte WParameter
        {
            get { return _w; }
            set
            {
                // Same floor as k: 0 becomes 1, and any other byte is kept.
                _w =  value >= 1 ? value : (byte)1;
                OnPropertyChanged("WParameter");
                OnPropertyChanged("WString");
            }
        }

        public string WString
        {
            get { return WParameter.ToString(); }
            set
            {
                // Parses with the current WParameter as the second argument; the result still
                // passes through the floor of 1 in the setter.
                WParameter = InputValueValidator.ConvertToByteValid(value, WParameter);
                OnPropertyChanged("WString");
            }
        }

        public string WDescription => @"w";

        public string WToolTip => Localization.Iec104WParameter;
        #endregion

        #region T1
        private ushort _t1;
        public ushort T1
        {
            get { return _t1; }
            // Has no range check, so any ushort is stored as given, including 0. Raising T1String
            // keeps the text box in step when T1 is set in code.
            set { _t1 = value; OnPropertyChanged("T1"); OnPropertyChanged("T1String"); }
        }
        public string T1String
        {
            get { return T1.ToString(); }
            set
            {
                // Uses the 16-bit converter with the current T1 as the second argument; the T1
                // setter then raises both names.
                T1 = InputValueValidator.ConvertToUint16Valid(value, T1);
                OnPropertyChanged("T1String");
            }
        }
        
        public string T1Description => Localization.Iec104T1WithUnit;
        
        public string T1ToolTip => Localization.Iec104T1Parameter;
        #endregion

        #region T2
        private ushort _t2;
        public ushort T2
        {
            get { return _t2; }
            set { _t2 = value; OnPropertyChanged("T2"); OnPropertyChanged("T2String"); }
        }

        
        public string T2String
        {
            get { return T2.ToString(); }
            set
            {
                // Same pattern as T1String, with T2's current value as the second argument.
                T2 = InputValueValidator.ConvertToUint16Valid(value, T2);
                OnPropertyChanged("T2String");
            }
        }

        public string T2Description => Localization.Iec104T2WithUnit;
        
        public string T2ToolTip => Localization.Iec104T2Parameter;
        #endregion

        #region T3
        private ushort _t3;
        public ushort T3
        {
            get { return _t3; }
            set { _t3 = value; OnPropertyChanged("T3"); OnPropertyChanged("T3String"); }
        }


        public string T3String
        {
            get { return T3.ToString(); }
            set
            {
                // Same pattern as T1String, with T3's current value as the second argument.
                T3 = InputValueValidator.ConvertToUint16Valid(value, T3);
                OnPropertyChanged("T3String");
            }
        }

        public string T3Description => Localization.Iec104T3WithUnit;

        public string T3ToolTip => Localization.Iec104T3Parameter;
        #endregion

        #region Update
        /// <summary>
        /// Has an empty body, so calling it changes nothing.
        /// </summary>
        public void UpdateVersion() {}
        #endregion
    }

    /// <summary>
    /// Holds the client port range as start and end ushort values with text mirrors. Neither setter
    /// compares start with end, so a start above the end is stored as given.
    /// </summary>
    public class ClientsSettings : NotifyPropertyChanged
    {
        #region Range of ports
        public string EphemeralPortDescription => Localization.RangeOfPortsForClients;

        #region StartPort
        private ushort _ephemeralPortStart;
        public ushort EphemeralPortStart
        {
            get => _ephemeralPortStart;
            set
            {
                _ephemeralPortStart = value; 
                OnPropertyChanged(nameof(EphemeralPortStart));
                OnPropertyChanged(nameof(EphemeralPortStartString));
            }
        }

        
        public string EphemeralPortStartString
        {
            get => EphemeralPortStart.ToString();
            set
            {
                // Parses with the current start port as the second argument; the
                // EphemeralPortStart setter raises both names.
                EphemeralPortStart = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortStart);
                OnPropertyChanged(nameof(EphemeralPortStartString));
            }
        }

        public string EphemeralPortStartDescription => Localization.StartPortRangeForClients;

        /// <summary>
        /// The tooltip reuses the localized description text.
        /// </summary>
        public string EphemeralPortStartToolTip => EphemeralPortStartDescription;
        #endregion

        #region EndPort
        private ushort _ephemeralPortEnd;
        public ushort EphemeralPortEnd
        {
            get => _ephemeralPortEnd;
            set
            {
                _ephemeralPortEnd = value; 
                OnPropertyChanged(nameof(EphemeralPortEnd));
                OnPropertyChanged(nameof(EphemeralPortEndString));
            }
        }

        
        public string EphemeralPortEndString
        {
            get => EphemeralPortEnd.ToString();
            set
            {
                // Same parse pattern as the start port, with the current end port as the second
                // argument.
                EphemeralPortEnd = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortEnd);
                OnPropertyChanged(nameof(EphemeralPortEndString));
            }
        }

        /// <summary>
        /// The property name contains the Cyrillic letter М, so bindings must spell it exactly that
        /// way; the same applies to the tooltip below.
        /// </summary>
        public string EphemeralPortМDescription => Localization.EndPortRangeForClients;

        public string EphemeralPortМToolTip => EphemeralPortМDescription;
        #endregion
        #endregion

        #region Update
        /// <summary>
        /// Has an empty body, so calling it changes nothing.
        /// </summary>
        public void UpdateVersion() {}
        #endregion
    }

    /// <summary>
    /// Группа параметров сетевая группа 
    /// </summary>
    public class NetWorkLan : NotifyPropertyChanged
    {
        #region ViewModel

        /// <summary>
        /// The owning view model. Visibility, Index, Name, the reserving members and UpdateIp all
        /// dereference it and its NetWorkLans, so it must be set (the constructor does so) before
        /// any of them is read.
        /// </summary>
        public Encs3mEXViewModel _viewModel { get; set; }

        #endregion ViewModel

        #region Visibility
        /// <summary>
        /// Видимость
        /// </summary>
        public Visibility Visibility => (_viewModel.NetWorkLans.ListNetWorkLans.IndexOf(this) < _viewModel.NetWorkLans.LanCount)
                    ? Visibility.Visible
                    : Visibility.Collapsed;

        /// <summary>
        /// Обновление видимости
        /// </summary>
        public void UpdateVisibility()
        {
            // Visibility compares this LAN's position in ListNetWorkLans with LanCount. For
            // example, with LanCount 2, the LANs at positions 0 and 1 are visible and the one at
            // position 2 is collapsed. Nothing here reacts to LanCount changing, so callers must
            // invoke this after changing it.
            OnPropertyChanged("Visibility");
        }
        #endregion 

        #region Index
        /// <summary>
        /// Индекс
        /// </summary>
        public int Index => _viewModel.NetWorkLans.ListNetWorkLans.IndexOf(this);
        #endregion

        #region Name
        /// <summary>
        /// Имя
        /// </summary>
        public string Name => Encs3mEXFeatures.NetWork_Lan_Name(_viewModel, Index);

        /// <summary>
        /// Обновить имя
        /// </summary>
        public void UpdateName()
        {
            // Name is recomputed by Encs3mEXFeatures from the view model and Index each time it is
            // read; this only prompts bindings to read it again, for example after the LAN moves
            // in the list.
            OnPropertyChanged("Name");
        }
        #endregion

        #region IP
        private IpAddress2 _myIP;

        public string MyIpDescription => Localization.IpAddress;

        public string MyIpToolTip => MyIpDescription;

        public IpAddress2 MyIP
        {
            get => _myIP;
            set
            {
                // Stores the new IpAddress2 reference and then runs the shared refresh, including
                // the polling-channel update.
                _myIP = value;
                UpdateIp();
            }
        }
        public string MyIpText
        {
            // Reads and writes through MyIP.IPstring, so MyIP must be non-null. Setting the text
            // changes the existing IpAddress2 object in place instead of replacing it.
            get => MyIP.IPstring;
            set
            {
                MyIP.IPstring = value;
                UpdateIp();
            }
        }

        private void UpdateIp()
        {
            // Both the object and text views are announced, then ChannelsAdressing rebuilds its
            // polling channels, so every IP edit from either property reaches them.
            OnPropertyChanged(nameof(MyIP));
            OnPropertyChanged(nameof(MyIpText));
            _viewModel.ChannelsAdressing.UpdatePollingChannels();
        }
        #endregion

        #region Subnet
        public string SubnetDescription => Localization.SubnetMask;

        public string SubnetToolTip => SubnetDescription;

        private IpAddress2 _subnet;
        public IpAddress2 Subnet
        {
            get => _subnet;
            set
            {
                // Unlike MyIP, changing the subnet only notifies its own binding and does not
                // touch polling channels.
                _subnet = value; 
                OnPropertyChanged("Subnet");
            }
        }
        #endregion

        #region Gateway
        /// <summary>
        /// The label is a fixed English string, not taken from Localization.
        /// </summary>
        public string GatewayDescription => "Gateway";

        public string GatewayToolTip => GatewayDescription;
        
        private IpAddress2 _gateway;
        public IpAddress2 Gateway
        {
            get => _gateway;
            set
            {
                _gateway = value;
                OnPropertyChanged("Gateway");
            }
        }
        #endregion

        #region EnableDHCP

        public string EnableDhcpDescription => Localization.EnableDhcp;

        public string EnableDhcpToolTip => EnableDhcpDescription;

        private bool _enableDHCP;
        public bool EnableDHCP
        {
            get { return _enableDHCP; }
            set { _enableDHCP = value; OnPropertyChanged("EnableDHCP"); }
        }
        #endregion

        #region EnableNetBiosName

        public string EnableNetBiosNameDescription => Localization.EnableNetBiosName;

        public string EnableNetBiosNameToolTip => EnableNetBiosNameDescription;

        private bool _enableNetBiosName;
        public bool EnableNetBiosName
        {
            get { return _enableNetBiosName; }
            set
            {
                // DefaultNetBiosNameEnable and NetBiosNameEnable are computed from this flag, so
                // both are raised here to update the enabled state of their controls.
                _enableNetBiosName = value;
                OnPropertyChanged("EnableNetBiosName");
                OnPropertyChanged("DefaultNetBiosNameEnable");
                OnPropertyChanged("NetBiosNameEnable");
            }
        }
        #endregion

        #region DefaultNetBiosName
        public string DefaultNetBiosNameDescription => Localization.Default;

        public string DefaultNetBiosNameToolTip => Localization.DefaultNetBiosNamePropertyFullDescription;

        /// <summary>
        /// The "default name" checkbox can be edited only while NetBIOS naming is enabled.
        /// </summary>
        public bool DefaultNetBiosNameEnable => EnableNetBiosName;

        private bool _defaultNetBiosName;
        public bool DefaultNetBiosName
        {
            get { return _defaultNetBiosName; }
            set
            {
                // NetBiosNameEnable also depends on this flag, so it is raised here as well.
                _defaultNetBiosName = value;
                OnPropertyChanged("DefaultNetBiosName");
                OnPropertyChanged("NetBiosNameEnable");
            }
        }
        #endregion

        #region NetBiosName
        public string NetBiosNameDescription => Localization.NetBiosName;

        public string NetBiosNameToolTip => NetBiosNameDescription;

        public bool NetBiosNameEnable => EnableNetBiosName && !(DefaultNetBiosName);

        /// <summary>
        /// NetBiosNameEnable is true only when naming is enabled and the default is off. For
        /// example, Enable=true and Default=true gives false. The stored name is kept as entered
        /// while the field is disabled.
        /// </summary>
        private string _netBiosName;

        public string NetBiosName
        {
            get => _netBiosName;
            set
            {
                _netBiosName = value;
                OnPropertyChanged("NetBiosName");
            }
        }
        #endregion

        #region UdpSnmpSettings

        /// <summary>
        /// Computed by Encs3mEXFeatures on each read; no member of this class raises a change event
        /// for it.
        /// </summary>
        public bool UdpSnmpSettingsIsAvailable => Encs3mEXFeatures.NetWork_UdpSnmp_IsSupport(_viewModel);

        public UdpSnmp UdpSnmpSettings { get; set; }

        #endregion
        
        #region Reserving
        
        /// <summary>
        /// Видимость активности резервированя
        /// </summary>
        public Visibility ReservingVisibility => Encs3mEXFeatures.NetWork_Reserving_Visibility(_viewModel, _viewModel.NetWorkLans.ListNetWorkLans.IndexOf(this));


        /// <summary>
        /// ReservingVisibility and ListReserving above are computed from this LAN's position in
        /// ListNetWorkLans through Encs3mEXFeatures.
        /// </summary>
        public string ReservingDescription => Localization.Reserving;

        public string ReservingToolTip => ReservingDescription;
        
        /// <summary>
        /// Получить список типов резервирования
        /// </summary>
        public List<string> ListReserving => Encs3mEXFeatures.NetWork_Reserving_List(_viewModel, _viewModel.NetWorkLans.ListNetWorkLans.IndexOf(this));

        private byte _reserving;

        /// <summary>
        /// Резервирование
        /// </summary>
        public byte Reserving
        {
            get => _reserving;
            set
            {
                // The stored value can be overridden at once by UpdateReserving below.
                _reserving = value;
                UpdateReserving();
            }
        }

        /// <summary>
        /// Обновление активности резервирования
        /// </summary>
        public void UpdateReserving()
        {
            // With fewer than two LANs, any LAN other than the first has its reserving forced to
            // 0. For example, LanCount 1 and Index 1 gives 0, while Index 0 keeps its value; with
            // LanCount 2 every value is kept. The field is written directly so the setter is not
            // re-entered.
            if ((_viewModel.NetWorkLans.LanCount < 2) && (Index > 0))
            {
                _reserving = 0; 
            }
            // Raised even when the value is unchanged, so a forced reset to 0 reaches the view.
            OnPropertyChanged("Reserving");
            UpdateReservingVisibility();
        }

        /// <summary>
        /// Обновление видимости активности резервирования
        /// </summary>
        public void UpdateReservingVisibility()
        {
            // After refreshing this LAN's reserving visibility, asks the LAN collection to
            // recompute UpdateIsRstpAvailable, so a reserving change on any LAN is reflected
            // there.
            OnPropertyChanged("ReservingVisibility");
            _viewModel.NetWorkLans.UpdateIsRstpAvailable();
        }
        #endregion Reserving
        
        #region Update

        /// <summary>
        /// Обновление версии
        /// </summary>
        public void UpdateVersion()
        {
        }

        #endregion Update

        #region Constructor

        public NetWorkLan(Encs3mEXViewModel viewModel)
        {
            // The constructor does not add the instance to ListNetWorkLans; the index-based
            // members depend on the caller placing it there. Each LAN gets its own UdpSnmp, built
            // on the same view model.
            _viewModel = viewModel;
            UdpSnmpSettings = new UdpSnmp(viewModel);
        }

        #endregion Constructor
    }
}
