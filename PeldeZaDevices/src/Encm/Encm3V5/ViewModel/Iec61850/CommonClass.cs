/*
 * Holds the general IEC 61850 settings of the device view model: edition, corporate-profile flag,
 * IED and access point names, and mode. Changes to the edition and to the corporate profile both
 * end in a call to the shared model's UpdateEdition whenever that model exists. The constructor
 * takes the last listed edition, default names and the first mode. It goes through SetEdition, so
 * no confirmation dialog appears while the object is built.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using System.Windows;
#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class CommonClass : NotifyPropertyChanged
    {
        #region Construction
        private Encm3V5ViewModel _viewModel;
        public CommonClass(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            // Last() throws InvalidOperationException if the edition list is empty.
            SetEdition(EditionsList.Last());
            IedName = "ENCM3_hw6";
            ApName = "A1";
            Mode = ListModes[0];
        }
        #endregion Construction

        #region Edition
        public List<EnumDescriptor> EditionsList
        {
            // The list is built by a call on every read rather than cached.
            get { return Encm3V5Features.Iec61850_Editions_GetList(_viewModel); }
        }
        EnumDescriptor _edition;
        public EnumDescriptor Edition
        {
            get { return _edition; }
            set
            {
                // A change from the user must be confirmed. Yes applies it through SetEdition,
                // while No or Cancel keep the old value and re-raise Edition so a bound selector
                // snaps back to it.
                MessageBoxResult msgResult =
                    MessageBox.Show(Properties.Localization.Iec61850EditionChangeAttention,
                                Properties.Localization.Attention, MessageBoxButton.YesNoCancel,
                                MessageBoxImage.Warning, MessageBoxResult.Yes);
                if (msgResult == MessageBoxResult.Yes)
                    SetEdition(value);
                else
                    OnPropertyChanged("Edition");
            }
        }
        /// <summary>
        /// Applies an edition without asking, as the constructor does, then notifies bindings and
        /// the model.
        /// </summary>
        public void SetEdition(EnumDescriptor ed)
        {
            _edition = ed;
            UpdateEdition();
        }
        public void UpdateEdition()
        {
            OnPropertyChanged("Edition");
            // Re-raised together with Edition so its binding re-reads availability after every
            // edition change.
            OnPropertyChanged("IsCorporateProfile_IsAvailable");
            // The null check skips the model update whenever the view model has no Iec61850Model.
            if (_viewModel.Iec61850Model != null)
                _viewModel.Iec61850Model.Model.UpdateEdition();
        }
        #endregion Edition

        #region CorporateProfile
        public bool IsCorporateProfile_IsAvailable => Encm3V5Features.Iec61850_CorporateProfile_IsAvailable(_viewModel);
        bool _isCorporateProfile;
        public virtual bool IsCorporateProfile
        {
            get { return _isCorporateProfile; }
            set
            {
                _isCorporateProfile = value;
                OnPropertyChanged("IsCorporateProfile");
                if (_viewModel.Iec61850Model != null)
                    _viewModel.Iec61850Model.Model.UpdateEdition();
            }
        }
        #endregion CorporateProfile

        #region IED/AP name
        const int MAX_IEDNAME_CHARACTERS = 32;

        string _iedName;
        public string IedName
        {
            get { return _iedName; }
            set
            {
                // The value first passes the LdName validation and is then cut to 32 characters;
                // for example, a 40-character result keeps its first 32.
                _iedName = Encm3V5Features.Iec61850_Validation_LdName(value);
                if (_iedName.Length > MAX_IEDNAME_CHARACTERS)
                    _iedName = _iedName.Substring(0, MAX_IEDNAME_CHARACTERS);
                OnPropertyChanged("IedName");
            }
        }

        string _apName;
        public string ApName
        {
            get { return _apName; }
            set
            {
                // Uses the same LdName validation and the same 32-character cap as IedName.
                _apName = Encm3V5Features.Iec61850_Validation_LdName(value);
                if (_apName.Length > MAX_IEDNAME_CHARACTERS)
                    _apName = _apName.Substring(0, MAX_IEDNAME_CHARACTERS);
                OnPropertyChanged("ApName");
            }
        }
        #endregion Name

        #region Mode
        public List<EnumDescriptor> ListModes => StaticListModes;
        public EnumDescriptor Mode { get; set; }
        /// <summary>
        /// Shared by all instances. The first argument runs 0 to 4 and the next two run 1 to 5,
        /// matching the list in DA_Mod_stVal.
        /// </summary>
        static List<EnumDescriptor> StaticListModes = new List<EnumDescriptor>() {
            new EnumDescriptor(0, 1, 1, "ON", "ON (enabled)"),
            new EnumDescriptor(1, 2, 2, "BLOCKED", "BLOCKED"),
            new EnumDescriptor(2, 3, 3, "TEST", "TEST"),
            new EnumDescriptor(3, 4, 4, "TEST/BLOCKED", "TEST/BLOCKED"),
            new EnumDescriptor(4, 5, 5, "OFF", "OFF (disabled)"),
        };
        #endregion Mode
    }
}
