/*
 * Holds the general IEC 61850 settings shown in a WPF view: the edition, the IED and access point
 * names, and the mode, with change notifications from the NotifyPropertyChanged base. Each name
 * set goes through a shared validation call and is then cut to 32 characters. An edition chosen in
 * the view is stored only after the user confirms a warning box. SetEdition stores one without
 * asking, and the constructor uses it so that building the object shows no dialog.
 */
using PeldeZa.Devices.Enmu.Model;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class CommonClass : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing field of Edition, written only by SetEdition.
        /// </summary>
        EnumDescriptor _edition;
        /// <summary>
        /// Builds a fresh one-entry list on every get, so each call returns new instances.
        /// </summary>
        public List<EnumDescriptor> EditionsList
        {
            get
            {
                return new List<EnumDescriptor>()
                {
                    new EnumDescriptor { Index=0, Value=0, EnumIndex = 0, Name = "1", Text="edition 1" }
                };
            }
        }
        public EnumDescriptor Edition 
        { 
            get { return _edition; } 
            // The new value is stored only when the user answers Yes; No or Cancel leave the
            // edition unchanged and announce it again, so the view shows it back.
            set
            {
                var messageBoxResult = MessageBox.Show(Properties.Localization.Iec61850EditionChangeAttention,
                                         Properties.Localization.Attention, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Yes);
                if (messageBoxResult == MessageBoxResult.Yes)
                    SetEdition(value);
                else
                    OnPropertyChanged("Edition");
            }
        }
        /// <summary>
        /// Stores the edition without the confirmation box and announces the change; both the Yes
        /// path of the Edition setter and the constructor come here.
        /// </summary>
        public void SetEdition(EnumDescriptor ed)
        {
            _edition = ed;
            UpdateEdition();
        }
        private void UpdateEdition()
        {
            OnPropertyChanged("Edition");
        }
        /// <summary>
        /// Limit applied to both IedName and ApName after validation.
        /// </summary>
        const int MAX_IEDNAME_CHARACTERS = 32;
        string _iedName;
        public string IedName 
        {
            get { return _iedName; } 
            set
            {
                _iedName = EnmuFeatures.Iec61850_Validation_LdName(value);
                // Example: a validated result of 40 characters keeps only its first 32.
                if (_iedName.Length > MAX_IEDNAME_CHARACTERS)
                    _iedName = _iedName.Substring(0, MAX_IEDNAME_CHARACTERS);
                OnPropertyChanged(nameof(IedName));
            }
        }
        string _apName;
        public string ApName 
        {
            get { return _apName; } 
            set
            {
                // Same validation call and 32-character cut as IedName.
                _apName = EnmuFeatures.Iec61850_Validation_LdName(value);
                if (_apName.Length > MAX_IEDNAME_CHARACTERS)
                    _apName = _apName.Substring(0, MAX_IEDNAME_CHARACTERS);
                OnPropertyChanged(nameof(ApName));
            }
        }
        /// <summary>
        /// Shared by all instances; Index runs 0 to 4 while Value and EnumIndex run 1 to 5.
        /// </summary>
        private static readonly List<EnumDescriptor> StaticListModes = new List<EnumDescriptor>()
        {
            new EnumDescriptor { Index=0, Value=1, EnumIndex = 1, Name = "ON", Text="ON (enabled)" },
            new EnumDescriptor { Index=1, Value=2, EnumIndex = 2, Name = "BLOCKED", Text="BLOCKED" },
            new EnumDescriptor { Index=2, Value=3, EnumIndex = 3, Name = "TEST", Text="TEST" },
            new EnumDescriptor { Index=3, Value=4, EnumIndex = 4, Name = "TEST/BLOCKED", Text="TEST/BLOCKED" },
            new EnumDescriptor { Index=4, Value=5, EnumIndex = 5, Name = "OFF", Text="OFF (disabled)" },
        };
        public List<EnumDescriptor> ListModes
        {
            get
            {
                // Returns the same static list each time, so a change to it shows in every
                // instance.
                return StaticListModes;
            }
        }
        /// <summary>
        /// Plain auto-property: setting it raises no change notification.
        /// </summary>
        public EnumDescriptor Mode 
        { 
            set; 
            get; 
        }
        
        public CommonClass()
        {
            // Defaults go through the property setters, so they get the same validation and
            // 32-character cut.
            IedName = "ENMU_D";
            ApName = "A1";
            Mode = ListModes[0];
            // Calls SetEdition rather than the Edition setter, so construction shows no message
            // box; FirstOrDefault picks the single "edition 1" entry.
            SetEdition(this.EditionsList.FirstOrDefault<EnumDescriptor>());
        }

    }
}
