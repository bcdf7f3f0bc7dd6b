/*
 * Edits common settings of the groups selected in a shared groups grid, limited to groups whose
 * type index equals the type passed to Init. Init must run first, because the grid field is set
 * only there. The grid's owner forwards selection changes here to choose the group and caption
 * shown by the view model. The sign check box and five kadr-type combo boxes write into every
 * selected matching group. Combo box writes are gated by a flag, so only user changes made by key,
 * wheel or drop-down reach the groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using PeldeZa.Devices.Enkm.EnkmV2;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using System.Windows.Input;
using System.Windows;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Interaction logic for GroupMainView.xaml
    /// </summary>
    public partial class GroupMainView : UserControl
    {
        private GroupTypeEnum _type;
        private DataGrid _groupsDataGrid;
        /// <summary>
        /// Set by a key press, or by a wheel turn while the combo box holds keyboard focus.
        /// SelectionChanged writes to the groups only while it is set. It is cleared after every
        /// SelectionChanged and on LostFocus.
        /// </summary>
        private bool _kadrTypeChanged = false;

        private GroupMainViewModel thisViewModel { get; set; }
        /// <summary>
        /// Distinct groups behind the valid selected cells; several cells in one row yield one
        /// group.
        /// </summary>
        private List<ViewModel.Group> SelectedItems { get
            {
                var result = _groupsDataGrid.SelectedCells
                    .Where(c => c.IsValid)
                    .Select(cell => (ViewModel.Group)cell.Item)
                    .Distinct()
                    .ToList();
                return result;
            }
        }

        public GroupMainView()
        {
            InitializeComponent();
            thisViewModel = new GroupMainViewModel();
            this.DataContext = thisViewModel;
        }

        public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        public void GroupsDataGrid_SelectedCellsChanged(List<ViewModel.Group> SelectedItems)
        {
            // The first matching group is shown and the caption counts all matches, so three give
            // "<ShortDescription> 3". With none, Group becomes null and Name is left unchanged.
            var sitems = SelectedItems.Where(g => g.Type.EnumIndex == (int)_type).ToList();
            thisViewModel.Group = sitems.Count > 0 ? sitems.First() : null;

            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = $"{thisViewModel.Group.Type.ShortDescription} {sitems.Count}";
            }
        }

        public void TypeComboBox_SelectionChanged()
        {
            // Resets the caption count to 1 for the group currently shown; with no group shown,
            // nothing changes.
            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = $"{thisViewModel.Group.Type.ShortDescription} 1";
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Selects every row whose group type matches this view's type, replacing the previous
            // selection.
            _groupsDataGrid.SelectedItems.Clear();
            for (int c = 0; c < _groupsDataGrid.Items.Count; c++)
            {
                var type = (ViewModel.GroupTypeEnum)((ViewModel.Group)_groupsDataGrid.Items[c]).Type.EnumIndex;
                if (type == _type)
                {
                    for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[c]);
                    }
                }
            }
        }

        private void SignCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                // IsChecked is a nullable bool, so an indeterminate state is written as false.
                group.Sign = SignCheckBox.IsChecked == true ? true : false;
            }
        }

        private void PeriodicKadrTypeChanged()
        {
            // Assigns the combo box's current item to every selected group of this type; the four
            // methods below do the same for their own kadr type.
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.KadrTypes.PeriodicKadrType = (KadrTypeDescriptor)PeriodicKadrTypeComboBox.SelectedItem;
            }
        }

        private void BackgroundKadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.KadrTypes.BackgroundKadrType = (KadrTypeDescriptor)BackgroundKadrTypeComboBox.SelectedItem;
            }
        }

        private void AdaptiveKadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.KadrTypes.AdaptiveKadrType = (KadrTypeDescriptor)AdaptiveKadrTypeComboBox.SelectedItem;
            }
        }

        private void Command100KadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.KadrTypes.Command100KadrType = (KadrTypeDescriptor)Command100KadrTypeComboBox.SelectedItem;
            }
        }

        private void Command101KadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.KadrTypes.Command101KadrType = (KadrTypeDescriptor)Command101KadrTypeComboBox.SelectedItem;
            }
        }
        private void KadrTypeComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A wheel turn arms the flag only when the combo box holds keyboard focus; otherwise
            // the selection change that follows is not written to the groups.
            if (((ComboBox)sender).IsKeyboardFocusWithin)
            {
                _kadrTypeChanged = true;
            }
        }

        private void KadrTypeComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _kadrTypeChanged = true;
        }
        private void KadrTypeComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Closing the drop-down applies the current selection without checking the flag.
            // Closing it with no change therefore still rewrites the current item to the groups.
            KadrTypeChanged((ComboBox)sender);
        }

        private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change with the flag clear, such as one set from code, is not written
            // back to the groups.
            if (_kadrTypeChanged)
            {
                KadrTypeChanged((ComboBox)sender);
            }
            _kadrTypeChanged = false;
        }

        private void KadrTypeComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            _kadrTypeChanged = false;
        }

        private void KadrTypeChanged(ComboBox cmb)
        {
            // Dispatches on the control's Name string, so renaming a combo box in the markup stops
            // its writes. An unmatched name does nothing.
            if (cmb.Name == "PeriodicKadrTypeComboBox")
            {
                PeriodicKadrTypeChanged();
            }
            if (cmb.Name == "BackgroundKadrTypeComboBox")
            {
                BackgroundKadrTypeChanged();
            }
            if (cmb.Name == "AdaptiveKadrTypeComboBox")
            {
                AdaptiveKadrTypeChanged();
            }
            if (cmb.Name == "Command100KadrTypeComboBox")
            {
                Command100KadrTypeChanged();
            }
            if (cmb.Name == "Command101KadrTypeComboBox")
            {
                Command101KadrTypeChanged();
            }
        }
    }
}
