/*
 * Lets one settings panel edit every selected group of a single group type in a shared data grid
 * of groups. The host calls Init to give the panel its type and grid. It then pushes each
 * selection change through GroupsDataGrid_SelectedCellsChanged, which fills the view model's Group
 * and Name. Control events write a value from the panel to every selected group of the panel's
 * type, read fresh from the grid's selected cells each time. The kadr-type combo boxes share one
 * set of handlers, which route by control name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    public partial class EncsGroupMainView
    {
        /// <summary>
        /// The one group type this panel edits; every filter here compares a group's
        /// GroupType.EnumIndex with this value cast to int.
        /// </summary>
        private EncsGroupType _type;
        /// <summary>
        /// The shared grid that the selection is read from and written to; it stays null until Init
        /// runs.
        /// </summary>
        private DataGrid _groupsDataGrid;
        public EncsGroupMainView()
        {
            InitializeComponent();
            // Each panel gets its own view model, and it becomes the DataContext, so the XAML
            // bindings resolve against it.
            thisViewModel = new EncsGroupMainViewModel();
            DataContext = thisViewModel;
        }
        private EncsGroupMainViewModel thisViewModel { get; set; }
        /// <summary>
        /// Must be called before any grid-based handler runs, since they all dereference
        /// _groupsDataGrid.
        /// </summary>
        public void Init(EncsGroupType type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }
        /// <summary>
        /// Keeps only the groups of this panel's type. Group becomes the first match, and Name
        /// becomes the type's short description plus the match count. For example, three matching
        /// groups give "&lt;ShortDescription&gt; 3". With no match, Group is set to null and Name
        /// keeps its previous text.
        /// </summary>
        public void GroupsDataGrid_SelectedCellsChanged(List<EncsGroup> SelectedItems)
        {
            var selectedItemsL = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type).ToList();
            thisViewModel.Group = selectedItemsL.Count > 0 ? selectedItemsL.First() : null;
            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = string.Format("{0} {1}", thisViewModel.Group.GroupType.ShortDescription, selectedItemsL.Count);
            }
        }
        /// <summary>
        /// Resets the count suffix in Name to 1 while a group is shown.
        /// </summary>
        public void TypeComboBox_SelectionChanged()
        {
            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = string.Format("{0} 1", thisViewModel.Group.GroupType.ShortDescription);
            }
        }
        /// <summary>
        /// Replaces the grid selection with every row whose group type matches this panel, checked
        /// row by row through all Items.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _groupsDataGrid.SelectedItems.Clear();
            for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                var gt = (EncsGroupType)((EncsGroup)_groupsDataGrid.Items[i]).GroupType.EnumIndex;
                if (gt == _type)
                {
                    for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Set by wheel or key input on a kadr-type combo box, and cleared after the next selection
        /// change or on lost focus.
        /// </summary>
        private bool _kadrTypeChanged;
        List<EncsGroup> SelectedItems
        {
            get
            {
                // Each selected cell yields its row's group, so a row with several selected cells
                // repeats; Distinct collapses those repeats to one group. Groups with IsTsOprosa
                // set are left out. Invalid cells are skipped before the cast.
                return _groupsDataGrid.SelectedCells.Where(c => c.IsValid).Select(cell => (EncsGroup)cell.Item).Where(g => g.IsTsOprosa == false).ToList().Distinct().ToList();
            }
        }

        /// <summary>
        /// Applies the chosen TII type to every selected group of this panel's type; with no such
        /// group, nothing changes.
        /// </summary>
        private void TiiTypeComboBoxChanged()
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.TiiType = (EnumDescriptor)TiiTypeComboBox.SelectedItem;
            }
        }

        private void TiiTypeComboBox_DropDownClosed(object sender, EventArgs e)
        {
            TiiTypeComboBoxChanged();
        }

        private void SignCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.Sign = SignCheckBox.IsChecked == true;
            }
        }

        private void ConvertToFloatCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.ConvertToFloat = ConvertToFloatCheckBox.IsChecked == true;
            }
        }

        /// <summary>
        /// The coefficient text is applied on lost focus, not per keystroke, so all selected groups
        /// of this type receive the final text.
        /// </summary>
        private void CoefTransformationStringTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.CoefTransformationString = CoefTransformationStringTextBox.Text;
            }
        }

        private void NotMergeAlgoritmCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.NotMergeAlgoritm = NotMergeAlgoritmCheckBox.IsChecked == true;
            }
        }

        private void PeriodicKadrTypeChanged()
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentChannelsKadrTypeSetting.PeriodicKadrType = (KadrTypeDescriptor)PeriodicKadrTypeComboBox.SelectedItem;
            }
        }

        private void BackgroundKadrTypeChanged()
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentChannelsKadrTypeSetting.BackgroundKadrType = (KadrTypeDescriptor)BackgroundKadrTypeComboBox.SelectedItem;
            }
        }

        private void AdaptiveKadrTypeChanged()
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentChannelsKadrTypeSetting.AdaptiveKadrType = (KadrTypeDescriptor)AdaptiveKadrTypeComboBox.SelectedItem;
            }
        }

        private void Command100KadrTypeChanged()
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentChannelsKadrTypeSetting.Command100KadrType = (KadrTypeDescriptor)Command100KadrTypeComboBox.SelectedItem;
            }
        }

        private void Command101KadrTypeChanged()
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentChannelsKadrTypeSetting.Command101KadrType = (KadrTypeDescriptor)Command101KadrTypeComboBox.SelectedItem;
            }
        }
        /// <summary>
        /// Wheel or key input can change the selection without opening the drop-down, so it is
        /// marked here for SelectionChanged to apply.
        /// </summary>
        private void KadrTypeComboBox_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            _kadrTypeChanged = true;
        }
        private void KadrTypeComboBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            _kadrTypeChanged = true;
        }
        /// <summary>
        /// A choice made from the open drop-down is applied when it closes, whether or not the flag
        /// is set.
        /// </summary>
        private void KadrTypeComboBox_DropDownClosed(object sender, EventArgs e)
        {
            KadrTypeChanged((ComboBox)sender);
        }
        private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only selection changes that follow wheel or key input are written to the groups;
            // other changes leave the groups untouched.
            if (_kadrTypeChanged)
            {
                KadrTypeChanged((ComboBox)sender);
            }
            _kadrTypeChanged = false;
        }
        private void KadrTypeComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Clearing on lost focus stops an earlier wheel or key action from making a later
            // selection change write to the groups.
            _kadrTypeChanged = false;
        }
        /// <summary>
        /// Dispatches by the control's exact Name to the matching kadr-type setter; a name that
        /// matches none of the five does nothing.
        /// </summary>
        private void KadrTypeChanged(ComboBox cmb)
        {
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
