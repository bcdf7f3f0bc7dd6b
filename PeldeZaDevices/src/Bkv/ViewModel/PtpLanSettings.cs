/*
 * Holds PTP settings for a LAN: domain, delay-request, announce and sync intervals, two
 * priorities, and VLAN enablement, ID and class of service, each with label and tool-tip text.
 * Several fields are available only in slave or master mode of the PTP settings read from the
 * owning view model, some also gated by BkvFeatures checks. Availability is computed on each read,
 * so the Update methods must be called after the mode changes to raise its notification. Interval
 * selections fall back to the first list entry when the stored choice is missing or not in the
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    public class PtpLanSettings : NotifyPropertyChanged
    {

        private BkvViewModel _viewModel;

        /// <summary>
        /// Read through the view model on every access, so a replaced Network or Ptp object is
        /// picked up. Every *Available getter that checks the mode goes through here.
        /// </summary>
        public PtpSettings Ptp { get { return _viewModel.Network.Ptp; } }

    
        private byte _domain;
        public string DomainDescription { get { return "Domain"; } }
        public string DomainToolTip { get { return DomainDescription; } }
        public byte Domain
        {
            get { return _domain; }
            set
            {
                _domain = value;
                OnPropertyChanged("Domain");
                OnPropertyChanged("DomainString");
            }
        }
        public string DomainString
        {
            get { return Domain.ToString(); }
            set
            {
                Domain = InputValueValidator.ConvertToByteValid(value, Domain);
                OnPropertyChanged("DomainString");
            }
        }

        //-------------------------------------------
        private bool _isUnicastDelayReq;
        /// <summary>
        /// True only when the feature check passes and Ptp is in slave mode. This class never
        /// raises this notification on its own, so UpdateIsUnicastDelayReq has to be called when
        /// either input changes.
        /// </summary>
        public bool IsUnicastDelayReqAvailable { get { return BkvFeatures.Ethernet_PtpLanSettings_IsUnicastDelayReq_IsSettingsSupport(_viewModel) && Ptp.IsModeSlave; } }
        public string IsUnicastDelayReqDescription { get { return Localization.PTPIsUnicastDelayReqProperty; } }
        public string IsUnicastDelayReqToolTip { get { return IsUnicastDelayReqDescription; } }
        public bool IsUnicastDelayReq
        {
            get { return _isUnicastDelayReq; }
            set
            {
                _isUnicastDelayReq = value;
                OnPropertyChanged("IsUnicastDelayReq");
            }
        }
        /// <summary>
        /// Only availability is re-announced. The stored flag keeps its value even while the field
        /// is unavailable.
        /// </summary>
        public void UpdateIsUnicastDelayReq() 
        { 
            OnPropertyChanged("IsUnicastDelayReqAvailable"); 
        }
        
        //-------------------------------------------
        private EnumDescriptor _delayReqInterval;
        public string DelayReqIntervalDescription { get { return Localization.PTPDelayReqInterval; } }
        public string DelayReqIntervalToolTip { get { return DelayReqIntervalDescription; } }
        /// <summary>
        /// Needs both the feature check and slave mode, the same gating as the unicast
        /// delay-request flag.
        /// </summary>
        public bool DelayReqIntervalAvailable { get { return BkvFeatures.Ethernet_PtpLanSettings_DelayReqInterval_IsSettingsSupport(_viewModel) && Ptp.IsModeSlave; } }

        public List<EnumDescriptor> ListDelayReqInterval { get { return BkvFeatures.Ethernet_PtpLanSettings_ListDelayReqInterval(); } }
        public EnumDescriptor DelayReqInterval
        {
            get 
            { 
                // The stored choice is kept when it is non-null and the list is either null
                // (Contains then yields null, which is != false) or contains it. A stored item
                // missing from a non-null list falls through to the first entry.
                if ((_delayReqInterval != null) && (ListDelayReqInterval?.Contains(_delayReqInterval) != false))
                    return _delayReqInterval;
                // A null list makes the comparison null, so == true fails and null is returned. An
                // empty list also returns null.
                if ((ListDelayReqInterval?.Count > 0) == true)
                    return ListDelayReqInterval.First();
                return null;

            }
            set
            {
                // Any value is stored, even one outside the list. The getter then hides it by
                // returning the first entry instead.
                _delayReqInterval = value;
                OnPropertyChanged("DelayReqInterval");
            }
        }

        public void UpdateDelayReqInterval() { OnPropertyChanged("DelayReqIntervalAvailable"); }

        //-------------------------------------------
        private EnumDescriptor _announceInterval;
        public string AnnounceIntervalDescription { get { return Localization.PTPAnnounceInterval; } }
        public string AnnounceIntervalToolTip { get { return AnnounceIntervalDescription; } }

        public List<EnumDescriptor> ListAnnounceInterval { get { return BkvFeatures.Ethernet_PtpLanSettings_ListAnnounceInterval(); } }
        public EnumDescriptor AnnounceInterval
        {
            get
            {
                // Same selection rule as DelayReqInterval: keep a stored choice found in the list,
                // otherwise take the first entry, otherwise null.
                if ((_announceInterval != null) && (ListAnnounceInterval?.Contains(_announceInterval) != false))
                    return _announceInterval;
                if ((ListAnnounceInterval?.Count > 0) == true)
                    return ListAnnounceInterval.First();
                return null;
            }
            set
            {
                _announceInterval = value;
                OnPropertyChanged("AnnounceInterval");
            }
        }

        //-------------------------------------------
        private EnumDescriptor _syncInterval;
        public string SyncIntervalDescription { get { return Localization.PTPSyncInterval; } }
        public string SyncIntervalToolTip { get { return SyncIntervalDescription; } }
        /// <summary>
        /// Depends only on master mode, with no BkvFeatures check.
        /// </summary>
        public bool SyncIntervalAvailable { get { return Ptp.IsModeMaster; } }

        /// <summary>
        /// Choices come from the same BkvFeatures call as ListAnnounceInterval, so both pickers
        /// offer identical entries.
        /// </summary>
        public List<EnumDescriptor> ListSyncInterval { get { return BkvFeatures.Ethernet_PtpLanSettings_ListAnnounceInterval(); } }
        public EnumDescriptor SyncInterval
        {
            get
            {
                // A stored sync choice survives only while the list contains it. Otherwise the
                // first entry is shown, though _syncInterval itself is left unchanged.
                if ((_syncInterval != null) && (ListSyncInterval?.Contains(_syncInterval) != false))
                    return _syncInterval;
                if ((ListSyncInterval?.Count > 0) == true)
                    return ListSyncInterval.First();
                return null;
            }
            set
            {
                _syncInterval = value;
                OnPropertyChanged("SyncInterval");
            }
        }

        public void UpdateSyncInterval() { OnPropertyChanged("SyncIntervalAvailable"); }

        //-------------------------------------------
        private byte _priority1;
        public string Priority1Description { get { return "Priority 1"; } }
        public string Priority1ToolTip { get { return Priority1Description; } }
        /// <summary>
        /// Both priority fields are offered only in master mode, and UpdatePriority1 re-announces
        /// this flag.
        /// </summary>
        public bool Priority1Available { get { return Ptp.IsModeMaster; } }
        public byte Priority1
        {
            get { return _priority1; }
            set
            {
                _priority1 = value;
                OnPropertyChanged("Priority1");
                OnPropertyChanged("Priority1String");
            }
        }
        public string Priority1String
        {
            get { return Priority1.ToString(); }
            set
            {
                // The conversion result is stored through Priority1's setter with no further range
                // check, so any byte value is kept.
                Priority1 = InputValueValidator.ConvertToByteValid(value, Priority1);
                OnPropertyChanged("Priority1String");
            }
        }
        public void UpdatePriority1() 
        { 
            OnPropertyChanged("Priority1Available"); 
        }
        
        //-------------------------------------------
        private byte _priority2;
        public string Priority2Description { get { return "Priority 2"; } }
        public string Priority2ToolTip { get { return Priority2Description; } }
        public bool Priority2Available { get { return Ptp.IsModeMaster; } }
        public byte Priority2
        {
            get { return _priority2; }
            set
            {
                _priority2 = value;
                OnPropertyChanged("Priority2");
                OnPropertyChanged("Priority2String");
            }
        }
        public string Priority2String
        {
            get { return Priority2.ToString(); }
            set
            {
                // Same flow as Priority1String: the current value goes to the converter along with
                // the text.
                Priority2 = InputValueValidator.ConvertToByteValid(value, Priority2);
                OnPropertyChanged("Priority2String");
            }
        }
        public void UpdatePriority2() 
        { 
            OnPropertyChanged("Priority2Available"); 
        }
        
        //-------------------------------------------
        public bool IsVlanEnabled
        {
            // A read-only mirror of EnableVlan. EnableVlan's setter raises only this name, so
            // bindings that need to react to the toggle must use IsVlanEnabled.
            get { return EnableVlan; }
        }

        public string EnableVlanDescription { get { return Localization.UseVlan; } }
        public string EnableVlanToolTip { get { return EnableVlanDescription; } }
        private bool _enableVlan;
        public bool EnableVlan
        {
            get { return _enableVlan; }
            set
            {
                _enableVlan = value;
                // Only IsVlanEnabled is notified here, not EnableVlan itself.
                OnPropertyChanged("IsVlanEnabled");
            }
        }
        //-------------------------------------------
        public string VidDescription { get { return "VLAN ID"; } }
        public string VidToolTip { get { return VidDescription; } }
        private ushort _vid;
        public ushort VID
        {
            get { return _vid; }
            set
            {
                // Values above 0x0FFF (4095, the largest 12-bit IEEE 802.1Q VLAN ID) are clamped,
                // e.g. 5000 stores 4095.
                _vid = value <= 0x0FFF ? value : (ushort)0x0FFF;
                OnPropertyChanged("VID");
                OnPropertyChanged("VIDString");
            }
        }
        public string VIDString
        {
            get { return VID.ToString(); }
            set
            {
                // Text that converts to a number over 4095 is clamped by VID's setter, and because
                // that setter raises VIDString, the text box then shows 4095.
                VID = InputValueValidator.ConvertToUint16Valid(value, VID);
                OnPropertyChanged("VIDString");
            }
        }

        //-------------------------------------------
        public string VlanClassOfServicesDescription { get { return "VLAN Class of Services"; } }
        public string VlanClassOfServicesToolTip { get { return VlanClassOfServicesDescription; } }
        private byte _vlanClassOfServices;
        public byte VlanClassOfServices
        {
            get { return _vlanClassOfServices; }
            set
            {
                // Unlike VID, no upper limit is applied, so any byte value is stored.
                _vlanClassOfServices = value;
                OnPropertyChanged("VlanClassOfServices");
                OnPropertyChanged("VlanClassOfServicesString");
            }
        }
        public string VlanClassOfServicesString
        {
            get { return VlanClassOfServices.ToString(); }
            set
            {
                VlanClassOfServices = InputValueValidator.ConvertToByteValid(value, VlanClassOfServices);
                OnPropertyChanged("VlanClassOfServicesString");
            }
        }

        //-------------------------------------------
        public PtpLanSettings(BkvViewModel viewModel)
        {
            // Only the view model is kept. Fields start at 0, false or null, so each interval
            // getter shows its list's first entry until a value is assigned.
            _viewModel = viewModel;
        }
    }

}
