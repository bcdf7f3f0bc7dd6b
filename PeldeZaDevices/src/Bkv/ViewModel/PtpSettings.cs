/*
 * Backs a PTP settings panel, with a label, tooltip and availability flag for each setting. Each
 * setter stores its value and then runs an update method, which raises change events and passes
 * the change on. Changes to Enable and Mode ask the owning view-model's Common section to
 * recompute a dependent flag. Mode changes also make each LAN port's PTP section refresh its
 * delay, sync and priority values. Choosing clock source 1 forces mode 1 and locks the mode
 * selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    public class PtpSettings: NotifyPropertyChanged
    {
        private BkvViewModel _viewModel;

        public bool IsSupport => BkvFeatures.Ethernet_PtpSettings_IsSupport(_viewModel);

        public string Description => Properties.Localization.PTPSettings;

        private bool _enable = false;
        public bool Enable
        {
            get => _enable;
            set
            {
                _enable = value;
                UpdateEnable();
            }
        }
        public void UpdateEnable()
        {
            OnPropertyChanged("Enable");
            _viewModel.Common.UpdateDisableWithoutSyncIsEnable();
        }

        public string ClockSourceDescription => Properties.Localization.TimeSource;
        public string ClockSourceToolTip => ClockSourceDescription;
        public bool ClockSourceAvailable => BkvFeatures.Ethernet_PtpSettings_ClockSource_IsSettingsSupport(_viewModel);
        public bool ClockSourceEnable => IsSupport;
        /// <summary>
        /// Entries follow the constructor's order, so index 0 is GNSS and index 1 is PTP, matching
        /// the byte held in ClockSource.
        /// </summary>
        public List<string> ListClockSource { get; set; }
        private byte _clockSource = 0;
        public byte ClockSource
        {
            get => _clockSource;
            set
            {
                _clockSource = value;
                UpdateClockSource();
            }
        }
        /// <summary>
        /// When PTP support is absent, any chosen source is reset to 0 before the events are
        /// raised. Source 1 sets Mode through its setter, so UpdateMode runs and the ports refresh.
        /// ModeEnable is then raised, because it is true only for source 0.
        /// </summary>
        private void UpdateClockSource()
        {
            if (!ClockSourceEnable)
                _clockSource = 0;
            if (_clockSource == 1)
                Mode = 1;
            OnPropertyChanged("ClockSource");
            OnPropertyChanged("Mode");
            OnPropertyChanged("ModeEnable");
        }

        public bool ModeAvailable => BkvFeatures.Ethernet_PtpSettings_Mode_IsSettingsSupport(_viewModel);
        public bool ModeEnable => ClockSource == 0;
        /// <summary>
        /// Index 0 is master and index 1 is slave, which matches IsModeMaster and IsModeSlave.
        /// </summary>
        public List<string> ListMode { get; set; }
        public string ModeDescription => Properties.Localization.Mode;
        public string ModeToolTip => ModeDescription;
        private byte _mode = 0;
        public byte Mode
        {
            get => _mode;
            set
            {
                _mode = value;
                UpdateMode();
            }
        }
        public bool IsModeMaster => Mode == 0;
        public bool IsModeSlave => Mode == 1;

        /// <summary>
        /// The null-conditional calls skip ports that are null or have no PTP section.
        /// </summary>
        public void UpdateMode()
        {
            OnPropertyChanged("Mode");
            foreach (var port in _viewModel.Network.NetWorkLans)
            {
                port?.Ptp?.UpdateIsUnicastDelayReq();
                port?.Ptp?.UpdateDelayReqInterval();
                port?.Ptp?.UpdateSyncInterval();
                port?.Ptp?.UpdatePriority1();
                port?.Ptp?.UpdatePriority2();
            }
            _viewModel.Common.UpdateDisableWithoutSyncIsEnable();
        }

        

        public string DelayMechanismDescription => Properties.Localization.PTPDelayMechanism;
        public string DelayMechanismToolTip => DelayMechanismDescription;
        /// <summary>
        /// The list is fetched again on every read. EnumDescriptor does not override Equals, so
        /// Contains in the getter keeps a stored choice only if the fetched list holds that same
        /// instance.
        /// </summary>
        public List<EnumDescriptor> ListDelayMechanism => BkvFeatures.Ethernet_PtpSettings_ListDelayMechanism();
        private EnumDescriptor _delayMechanism = null;
        public EnumDescriptor DelayMechanism
        {
            // The `!= false` test also accepts a null list. For example, a stored X with the list
            // [A, B] reads as A. With no stored value and an empty or null list, the getter
            // returns null.
            get
            {
                if (_delayMechanism != null &&
                    ListDelayMechanism?.Contains(_delayMechanism) != false)
                    return _delayMechanism;
                else if (ListDelayMechanism?.Count > 0)
                    return ListDelayMechanism.First();
                return null;
            }
            set
            {
                // No check is made here, so a value missing from the list still reads back as the
                // list's first entry.
                _delayMechanism = value;
                OnPropertyChanged("DelayMechanism");
            }
        }

        public string StepTypeDescription => Properties.Localization.PTPStepType;
        public string StepTypeToolTip => StepTypeDescription;
        public List<EnumDescriptor> ListStepType => BkvFeatures.Ethernet_PtpSettings_ListListStepType();
        private EnumDescriptor _stepType = null;
        public EnumDescriptor StepType
        {
            get
            {
                // This follows the same fallback rule as DelayMechanism, using ListStepType.
                if (_stepType != null && 
                    ListStepType?.Contains(_stepType) != false)
                    return _stepType;
                else if(ListStepType?.Count > 0)
                    return ListStepType.First();
                return null;
            }
            set
            {
                _stepType = value;
                OnPropertyChanged("StepType");
            }
        }

        public bool TAI_UTC_offset_IsAvailable => BkvFeatures.PTP_TAI_UTC_offset_IsAvailable_IsSettingsSupport(_viewModel);
        public string TAI_UTC_offsetDescription => @"UTC offset";
        public string TAI_UTC_offsetToolTip => Properties.Localization.PTP_TAI_UTC_offset_ToolTip;
        /// <summary>
        /// This auto-property raises no change event, so views update through TAI_UTC_offsetString.
        /// </summary>
        public byte TAI_UTC_offset { get; set; }
        public string TAI_UTC_offsetString 
        { 
            get => TAI_UTC_offset.ToString();
            set
            {
                // The current offset is passed as ConvertToByteValid's second argument. The result
                // is stored and then announced.
                TAI_UTC_offset = InputValueValidator.ConvertToByteValid(value, TAI_UTC_offset);
                OnPropertyChanged("TAI_UTC_offsetString");
            }
        }

        /// <summary>
        /// The list order set here fixes the byte values that ClockSource and Mode use as indices.
        /// </summary>
        public PtpSettings(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
            ListClockSource = new List<string>
            {
                Properties.Localization.GNSS,
                @"PTP"
            };
            ListMode = new List<string>
            {
                @"Master Clock",
                @"Slave Clock"
            };
        }
    }
}
