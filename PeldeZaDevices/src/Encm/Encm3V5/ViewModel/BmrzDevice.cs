/*
 * Describes a Modbus-polled device that hides the reserving, disable-TS-polling and
 * timeout-after-receive settings, reports no groups and starts with an empty parameter list. It
 * adds a request-time flag and a synchronization-function byte. Whether each of these options is
 * available is asked of Encm3V5Features on every read rather than stored. Setting the
 * synchronization function re-raises RequestTimeAvailably so that bindings query that availability
 * again.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class BmrzDevice : Device
    {
        #region override properties
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Bmrz; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        public override Visibility ReservingVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override Visibility DisableTsOprosaVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override Visibility TimeoutAfterReceiveVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override bool IsHasGroups
        {
            get { return false; }
        }

        public override bool BmrzSettingsAvailably
        {
            get { return true; }            
        }

        /// <summary>
        /// The value is not cached; it is recomputed from the view model and this device each time
        /// bindings re-read it, for example after UpdateSynchronizationFunction raises its name.
        /// </summary>
        public bool RequestTimeAvailably
        {
            get { return Encm3V5Features.Device_Bmrz_RequestTimeIsSupport(_viewModel, this); }
        }

        public string RequestTimeDescription
        {
            get { return Localization.Device_BmrzRequestTime; }
        }

        /// <summary>
        /// The tooltip and the description share the same localized text.
        /// </summary>
        public string RequestTimeToolTip
        {
            get { return this.RequestTimeDescription; }
        }

        #endregion

        #region Variables

        private bool _requestTime;

        #endregion

        #region Properties
        public bool RequestTime
        {
            get { return _requestTime; }
            set
            {
                _requestTime = value;
                OnPropertyChanged("RequestTime");
            }
        }

        public bool SynchronizationFunctionIsAvailable
        {
            get { return Encm3V5Features.Device_Bmrz_SynchronizationFunctionIsSupport(_viewModel); }
        }

        public string SynchronizationFunctionDescription
        {
            get { return Localization.Device_BmrzSynchronizationFunction; }
        }

        public string SynchronizationFunctionToolTip
        {
            get { return this.SynchronizationFunctionDescription; }
        }

        /// <summary>
        /// The constructor fills this with two fixed strings. SynchronizationFunction is a separate
        /// byte, and nothing in this class converts between the two.
        /// </summary>
        public List<string> SynchronizationFunctionList { get; set; }

        private byte _synchronizationFunction;
        public byte SynchronizationFunction
        {
            get { return _synchronizationFunction; }
            set 
            {
                // The new byte is stored before the notifications go out, so handlers that read
                // SynchronizationFunction or RequestTimeAvailably see the updated state.
                _synchronizationFunction = value;
                UpdateSynchronizationFunction();
            }
        }

        private void UpdateSynchronizationFunction()
        {
            OnPropertyChanged("SynchronizationFunction");
            OnPropertyChanged("RequestTimeAvailably");
        }
        #endregion

        #region Constructors
        public BmrzDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // The parameter list starts empty and Init runs on it. The synchronization list is
            // assigned only after Init has returned.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>();
            Init();
            SynchronizationFunctionList = new List<string>(new string[] { "0x41", "0x10" });
        }
        #endregion
    }
}
