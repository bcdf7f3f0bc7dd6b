/*
 * Two view models for PTP settings. PtpLanSettings holds the per-LAN values: domain, unicast delay
 * request flag, delay-request and announce intervals, VLAN use, VLAN ID and class of services. It
 * reaches the shared PtpSettings through the owning view model. PtpSettings holds the global
 * enable flag and the delay mechanism and step type choices, and it asks the feature checks for
 * IsSupport on every read. Numeric values are edited through string twins that convert text via
 * InputValueValidator. Each choice property falls back to the first entry of its list when the
 * stored choice is missing or not in the list.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class PtpLanSettings : NotifyPropertyChanged
    {
        #region LAN Settings
        private Encs3mV2ViewModel _viewModel;
        /// <summary>
        /// Resolved on every read, so it returns whatever NetWorkLans.Ptp holds at that moment and
        /// throws if NetWorkLans is null.
        /// </summary>
        public PtpSettings Ptp { get { return _viewModel.NetWorkLans.Ptp; } }
        #endregion

        #region domain
        public string DomainDescription { get { return "Domain"; } }
        public string DomainToolTip { get { return DomainDescription; } }

        private byte _domain;
        public byte Domain
        {
            get { return _domain; }
            set
            {
                _domain = value;
                OnPropertyChanged(nameof(Domain));
                OnPropertyChanged(nameof(DomainString));
            }
        }
        /// <summary>
        /// The setter converts the text with the current Domain passed as the second argument and
        /// writes the result through Domain, which raises both Domain and DomainString.
        /// </summary>
        public string DomainString
        {
            get { return Domain.ToString(); }
            set
            {
                Domain = InputValueValidator.ConvertToByteValid(value, Domain);
                OnPropertyChanged(nameof(DomainString));
            }
        }
        #endregion
        #region Unicast Delay Request
        public string IsUnicastDelayReqDescription { get { return Localization.PTPIsUnicastDelayReqProperty; } }
        public string IsUnicastDelayReqToolTip { get { return IsUnicastDelayReqDescription; } }
        private bool _isUnicastDelayReq;
        public bool IsUnicastDelayReq
        {
            get
            {
                return _isUnicastDelayReq;
            }
            set
            {
                _isUnicastDelayReq = value;
                OnPropertyChanged(nameof(IsUnicastDelayReq));
            }
        }
        #endregion
        #region Delay Request Interval
        public string DelayReqIntervalDescription { get { return Localization.PTPDelayReqInterval; } }
        public string DelayReqIntervalToolTip { get { return DelayReqIntervalDescription; } }
        public List<EnumDescriptor> ListDelayReqInterval { get; set; } 

        private EnumDescriptor _delayReqInterval;
       
        public EnumDescriptor DelayReqInterval
        {
            get 
            {
                // The comparison != false is true when the list is null (null?.Contains yields
                // null) or when the list contains the stored entry. For example, if the stored
                // entry is not in the list, the getter returns the first entry (label "0.125"). If
                // the list is null, it returns null.
                if (_delayReqInterval != null && ListDelayReqInterval?.Contains(_delayReqInterval) !=false)
                {
                    return _delayReqInterval;
                }
                return ListDelayReqInterval?.Count > 0 ? ListDelayReqInterval.First() : null;
            }
            set 
            { 
                // Any value is stored as given, so a later read can return a different entry than
                // the one last set, because the getter applies the fallback.
                _delayReqInterval = value;
                OnPropertyChanged(nameof(DelayReqInterval));
            }
        }
        #endregion

        #region Announce Interval
        public string AnnounceIntervalDescription { get { return Localization.PTPAnnounceInterval; } }
        public string AnnounceIntervalToolTip { get { return AnnounceIntervalDescription; } }
        public List<EnumDescriptor> ListAnnounceInterval { get; set; }

        private EnumDescriptor _announceInterval;
      
        public EnumDescriptor AnnounceInterval
        {
            get
            {
                // Follows the same rule as DelayReqInterval: the stored entry is returned only if
                // the list is null or contains it, otherwise the first entry, or null.
                if (_announceInterval != null && ListAnnounceInterval?.Contains(_announceInterval) != false)
                {
                    return _announceInterval;
                }
                return ListAnnounceInterval?.Count > 0 ? ListAnnounceInterval.First() : null;
            }
            set 
            {
                _announceInterval = value;
                OnPropertyChanged(nameof(AnnounceInterval));
            }
        }
        #endregion

        #region Use VLAN
        /// <summary>
        /// A read-only mirror of EnableVlan. The EnableVlan setter raises a change only under this
        /// name.
        /// </summary>
        public bool IsVlanEnabled { get { return EnableVlan; } }
        public string EnableVlanDescription { get { return Localization.UseVlan; } }
        public string EnableVlanToolTip { get { return EnableVlanDescription; } }

        private bool _enableVlan;
        public bool EnableVlan
        {
            get { return _enableVlan; }
            set
            {
                _enableVlan = value;
                OnPropertyChanged(nameof(IsVlanEnabled));
            }
        }
        #endregion
        #region VLAN ID
        public string VidDescription { get { return "VLAN ID"; } }
        public string VidToolTip { get { return VidDescription; } }

        private ushort _vid;

        public ushort VID
        {
            get { return _vid; }
            set
            {
                // Clamps to 4095, the largest 12-bit VLAN ID. A value of 5000 arriving through VID
                // or VIDString is stored as 4095.
                _vid = value <= 4095 ? value : (ushort)4095;
                OnPropertyChanged(nameof(VID));
                OnPropertyChanged(nameof(VIDString));
            }
        }
        public string VIDString
        {
            get { return VID.ToString(); }
            set
            {
                VID = InputValueValidator.ConvertToUint16Valid(value, VID);
                OnPropertyChanged(nameof(VIDString));
            }
        }
        #endregion

        #region VLAN Class-Of-Services
        public string VlanClassOfServicesDescription { get { return "VLAN Class of Services"; } }
        public string VlanClassOfServicesToolTip { get { return VlanClassOfServicesDescription; } }
        
        private byte _vlanClassOfServices;
        public byte VlanClassOfServices
        {
            get { return _vlanClassOfServices; }
            set
            {
                _vlanClassOfServices = value;
                OnPropertyChanged(nameof(VlanClassOfServices));
                OnPropertyChanged(nameof(VlanClassOfServicesString));
            }
        }
        public string VlanClassOfServicesString
        {
            get { return VlanClassOfServices.ToString(); }
            set
            {
                // Only the byte range limits this value; there is no further clamping.
                VlanClassOfServices = InputValueValidator.ConvertToByteValid(value, VlanClassOfServices);
                OnPropertyChanged(nameof(VlanClassOfServicesString));
            }
        }
        #endregion
        public PtpLanSettings(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            // The second argument of each entry equals the base-2 logarithm of its label (0 for
            // "1", 4 for "16"). The third argument runs 3 to 7, which matches the third argument
            // the same label has in the delay-request list.
            ListAnnounceInterval = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,0,3,"1","1"),
                new EnumDescriptor(1,1,4,"2","2"),
                new EnumDescriptor(2,2,5,"4","4"),
                new EnumDescriptor(3,3,6,"8","8"),
                new EnumDescriptor(4,4,7,"16","16")
            };
            // Converting -3 to sbyte and then casting to byte keeps the bit pattern, so -3 becomes
            // 253, -2 becomes 254 and -1 becomes 255. The signed value is again the base-2
            // logarithm of the label (2^-3 = 0.125), and the third argument runs 0 to 8 alongside
            // the index.
            ListDelayReqInterval = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,(byte)Convert.ToSByte(-3),0,"0.125","0.125"),
                new EnumDescriptor(1,(byte)Convert.ToSByte(-2),1,"0.25","0.25"),
                new EnumDescriptor(2,(byte)Convert.ToSByte(-1),2,"0.5","0.5"),
                new EnumDescriptor(3,0,3,"1","1"),
                new EnumDescriptor(4,1,4,"2","2"),
                new EnumDescriptor(5,2,5,"4","4"),
                new EnumDescriptor(6,3,6,"8","8"),
                new EnumDescriptor(7,4,7,"16","16"),
                new EnumDescriptor(8,5,8,"32","32")
            };
        }
    }

    public class PtpSettings : NotifyPropertyChanged
    {
        Encs3mV2ViewModel _viewModel;
        /// <summary>
        /// Re-evaluated on every read, so a binding sees a change only when IsSupport is notified.
        /// </summary>
        public bool IsSupport { get { return Encs3mV2Features.NetWork_IsPtpAvailable(_viewModel); } }

        public string Description { get { return Localization.PTPSettings; } }

        private bool _enable;
        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                OnPropertyChanged(nameof(Enable));
            }
        }

        #region DelayMechanism
        public string DelayMechanismDescription { get { return Localization.PTPDelayMechanism; } }
        public string DelayMechanismToolTip { get { return DelayMechanismDescription; } }
        public List<EnumDescriptor> ListDelayMechanism { get; set; }

        private EnumDescriptor _delayMechanism;
      
        public EnumDescriptor DelayMechanism
        {
            get 
            {
                // Uses the same fallback: the stored entry is returned if the list is null or
                // contains it, otherwise the first entry.
                if (_delayMechanism != null && ListDelayMechanism?.Contains(_delayMechanism) !=false)
                {
                    return _delayMechanism;
                }
                return ListDelayMechanism?.Count > 0 ? ListDelayMechanism.First() : null;
            }
            set 
            { 
                _delayMechanism = value;
                OnPropertyChanged(nameof(DelayMechanism));
            }
        }
        #endregion

        #region StepType
        public string StepTypeDescription { get { return Localization.PTPStepType; } }
        public string StepTypeToolTip { get { return StepTypeDescription; } }
        public List<EnumDescriptor> ListStepType { get; set; } 

        private EnumDescriptor _stepType;

        public EnumDescriptor StepType
        {
            get
            {
                if (_stepType != null && ListStepType?.Contains(_stepType) !=false)
                {
                    return _stepType;
                }
                return ListStepType?.Count > 0 ? ListStepType.First() : null;
            }
            set 
            { 
                _stepType = value;
                OnPropertyChanged(nameof(StepType));
            }
        }
        #endregion

        public PtpSettings(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            // Each choice uses the same number, 0 or 1, in both numeric arguments.
            ListDelayMechanism = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,0,0,"End-to-End","End-to-End"),
                new EnumDescriptor(1,1,1,"Peer-to-Peer","Peer-to-Peer")
            };
            ListStepType = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,0,0,"One step","One step"),
                new EnumDescriptor(1,1,1,"Two step","Two step")
            };
        }
    }
}
