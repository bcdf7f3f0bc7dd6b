/*
 * Keeps the common IEC 61850 settings: edition, corporate profile flag, IedName, ApName and a mode
 * picked from a fixed list of five. Edition and corporate-profile changes are pushed to the model
 * through Model.UpdateEdition. That push is skipped while the view model has no Iec61850Model.
 */
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class CommonClass : NotifyPropertyChanged
   {
        private Encs3mV2ViewModel _viewModel;

        /// <summary>
        /// The list is static, so every instance's ListModes returns this same list object.
        /// </summary>
        static List<EnumDescriptor> StaticListModes =
            new List<EnumDescriptor>
            {
                new EnumDescriptor(0, 1, 1, "ON", "ON (enabled)"),
                new EnumDescriptor(1, 2, 2,"BLOCKED","BLOCKED"),
                new EnumDescriptor(2, 3, 3,"TEST","TEST"),
                new EnumDescriptor(3, 4, 4,"TEST/BLOCKED","TEST/BLOCKED"),
                new EnumDescriptor(4, 5, 5,"OFF","OFF (disabled)")
            };

        /// <summary>
        /// The list is rebuilt from the view model on every read. The constructor takes Last() of
        /// it, so it must not be empty there.
        /// </summary>
        public List<EnumDescriptor> EditionsList => Encs3mV2Features.Iec61850_Editions_GetList(_viewModel);

        EnumDescriptor _edition;
        public EnumDescriptor Edition
        {
            // The binding setter asks for confirmation first. Only Yes applies the edition; No or
            // Cancel leave _edition unchanged and announce it again, so the view shows it back.
            // Code that must set the edition without a dialog calls SetEdition.
            set
            {
                MessageBoxResult answer = MessageBox.Show(Localization.Iec61850EditionChangeAttention, Localization.Attention, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation, MessageBoxResult.Yes);
                if (answer == MessageBoxResult.Yes) SetEdition(value);
                else OnPropertyChanged("Edition");
            }
            get { return _edition; }
        }

        /// <summary>
        /// Sets the edition without a dialog and without checking that the value is in
        /// EditionsList.
        /// </summary>
        public void SetEdition(EnumDescriptor ed)
        {
            _edition = ed;
            UpdateEdition();
        }

        public void UpdateEdition()
        {
            OnPropertyChanged("Edition");
            // Re-announced so bindings re-query availability, which is computed from the view
            // model, after the edition changes.
            OnPropertyChanged("IsCorporateProfile_IsAvailable");
            _viewModel.Iec61850Model?.Model.UpdateEdition();
        }

        public bool IsCorporateProfile_IsAvailable => Encs3mV2Features.Iec61850_CorporateProfile_IsAvailable(_viewModel);

        bool _isCorporateProfile;
        public virtual bool IsCorporateProfile
        {
            set
            {
                // Every assignment notifies and updates the model, even when the value is
                // unchanged.
                _isCorporateProfile = value;
                OnPropertyChanged("IsCorporateProfile");
                _viewModel.Iec61850Model?.Model.UpdateEdition();
            }
            get { return _isCorporateProfile; }
        }

        const int MAX_IEDNAME_CHARACTERS = 32;
        string _iedName;
        public string IedName
        {
            set
            {
                _iedName = Encs3mV2Features.Iec61850_Validation_LdName(value);
                // The length cap is applied after validation. Example: a 40-character validated
                // name keeps its first 32 characters. ApName uses the same cap.
                if (_iedName.Length > MAX_IEDNAME_CHARACTERS)
                {
                    _iedName = _iedName.Substring(0, MAX_IEDNAME_CHARACTERS);
                }
                OnPropertyChanged("IedName");
            }
            get { return _iedName; }
        }

        string _apName;
        public string ApName
        {
            set
            {
                _apName = Encs3mV2Features.Iec61850_Validation_LdName(value);
                if (_apName.Length > MAX_IEDNAME_CHARACTERS)
                {
                    _apName = _apName.Substring(0, MAX_IEDNAME_CHARACTERS);
                }
                OnPropertyChanged("ApName");
            }
            get { return _apName; }
        }
        
        public List<EnumDescriptor> ListModes { get { return StaticListModes; } }

        public EnumDescriptor Mode { get; set; }

        public CommonClass(Encs3mV2ViewModel viewModel)
        {
            // This must come first, because EditionsList and UpdateEdition both read _viewModel.
            _viewModel = viewModel;
            SetEdition(EditionsList.Last());
            IedName = "ENCS3m_hw4";
            ApName = "A1";
            Mode = ListModes[0];
        }
    }
}
