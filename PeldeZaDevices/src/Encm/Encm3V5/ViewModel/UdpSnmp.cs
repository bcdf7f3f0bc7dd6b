/*
 * Holds an SNMP community string for binding. Setting it raises notifications for the value and
 * for IsEmptyCommunity. IsEmptyCommunity is true for both null and empty, letting the view show
 * the DefaultCommunity hint when no value is entered.
 */
using System;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class UdpSnmp : NotifyPropertyChanged
    {
        #region Переменные

        private string _community;
        protected Encm3V5ViewModel _viewModel { get; set; }

        #endregion

        #region Main
        public bool IsEmptyCommunity { get { return String.IsNullOrEmpty(Community); } }
        public string CommunityDescription { get { return "SNMP Community"; } }
        public string CommunityToolTip { get { return CommunityDescription; } }
        /// <summary>
        /// Snmp community
        /// </summary>
        public string Community
        {
            get
            {
                return _community;
            }
            set
            {
                // IsEmptyCommunity is derived from Community, so both are re-raised after every
                // change.
                _community = value;
                UpdateCommunity();
            }
        }
        public string DefaultCommunity { get { return "default all/public"; } }
        private void UpdateCommunity()
        {
            OnPropertyChanged("Community");
            OnPropertyChanged("IsEmptyCommunity");
        }
        #endregion
        #region Конструктор

        public UdpSnmp(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        # endregion
    }
}
