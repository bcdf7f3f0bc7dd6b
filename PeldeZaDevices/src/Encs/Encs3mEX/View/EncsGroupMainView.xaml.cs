/*
 * Code-behind for a per-type settings panel that edits the groups selected in a shared DataGrid.
 * Init must run first: it supplies the group type and the grid, and every handler reads both. The
 * owning view passes each selection change into GroupsDataGrid_SelectedCellsChanged, which points
 * the view model at the first selected group of this type for display. The editor handlers then
 * write the control's value back to all selected groups of that type. The kadr-type combo boxes
 * share one flag so that only changes made by the user are written back.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

#endregion

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Логика взаимодействия для EncsGroupMainView.xaml
    /// </summary>
    public partial class EncsGroupMainView
    {
        /// <summary>
        /// Both fields are set only by Init and stay null until it is called, so any handler
        /// running before Init fails on _groupsDataGrid.
        /// </summary>
        private EncsGroupType _type;
        private DataGrid _groupsDataGrid;

        /// <summary>
        /// Created in the constructor and used as DataContext, so the XAML bindings read Group and
        /// Name from this instance.
        /// </summary>
        private EncsGroupMainViewModel thisViewModel { get; set; }

        /// <summary>
        /// Each selected cell yields its row's group, so Distinct makes a row with four selected
        /// cells count once. Rows with IsTsOprosa set are never edited from here.
        /// </summary>
        private List<EncsGroup> SelectedItems => _groupsDataGrid.SelectedCells
                                                                .Where(c => c.IsValid)
                                                                .Select(cell => (EncsGroup) cell.Item)
                                                                .Where(g => !g.IsTsOprosa).Distinct().ToList();

        public EncsGroupMainView()
        {
            InitializeComponent();
            thisViewModel = new EncsGroupMainViewModel();
            DataContext = thisViewModel;
        }

        public void Init(EncsGroupType type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        public void GroupsDataGrid_SelectedCellsChanged(List<EncsGroup> SelectedItems)
        {
            // Example: a selection of three Ts groups and one DoubleTs group gives the Ts panel
            // Group = the first Ts group and Name = "<ShortDescription> 3". With no match, Group
            // becomes null and Name keeps its previous text.
            var Attr = SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type).ToList();
            thisViewModel.Group = Attr.Count > 0 ? Attr.First() : null;
            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = $"{thisViewModel.Group.GroupType.ShortDescription} {Attr.Count}";
            }
        }

        public void TypeComboBox_SelectionChanged()
        {
            if (thisViewModel.Group != null)
            {
                // Resets the count shown in Name to 1 while keeping the short description of the
                // current group.
                thisViewModel.Name = $"{thisViewModel.Group.GroupType.ShortDescription} 1";
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the grid selection with every row whose group type equals this panel's
            // type.
            _groupsDataGrid.SelectedItems.Clear();
            for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                var Attr = ((EncsGroup) _groupsDataGrid.Items[i]).GroupType.EnumIndex;
                var GT = (EncsGroupType) Attr;
                if (GT == _type)
                {
                    for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        #region Events

        /// <summary>
        /// The editors are bound OneWay and show only the first matching group. Each handler writes
        /// the control's current value to every group of this view's type in the grid selection.
        /// </summary>
        private void TiiTypeComboBoxChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.TiiType = (EnumDescriptor) TiiTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// The TII type is written when the drop-down closes, not on every selection change.
        /// </summary>
        private void TiiTypeComboBox_DropDownClosed(object sender, EventArgs e) => TiiTypeComboBoxChanged();

        private void SignCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                // IsChecked is a nullable bool, so the indeterminate state (null) is stored as
                // false.
                group.Sign = SignCheckBox.IsChecked == true;
            }
        }

        private void ConvertToFloatCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.ConvertToFloat = ConvertToFloatCheckBox.IsChecked == true;
            }
        }

        /// <summary>
        /// Text is copied unparsed on LostFocus, so every selected group of this type gets the same
        /// string.
        /// </summary>
        private void CoefTransformationStringTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CoefTransformationString = CoefTransformationStringTextBox.Text;
            }
        }

        private void NotMergeAlgoritmCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.NotMergeAlgoritm = NotMergeAlgoritmCheckBox.IsChecked == true;
            }
        }

        private void PeriodicKadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                // These handlers replace only one kadr type inside each group's
                // CurrentChannelsKadrTypeSetting and leave the other kadr types unchanged.
                group.CurrentChannelsKadrTypeSetting.PeriodicKadrType = (KadrTypeDescriptor) PeriodicKadrTypeComboBox.SelectedItem;
            }
        }

        private void BackgroundKadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CurrentChannelsKadrTypeSetting.BackgroundKadrType = (KadrTypeDescriptor) BackgroundKadrTypeComboBox.SelectedItem;
            }
        }

        private void AdaptiveKadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CurrentChannelsKadrTypeSetting.AdaptiveKadrType = (KadrTypeDescriptor) AdaptiveKadrTypeComboBox.SelectedItem;
            }
        }

        private void Command100KadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CurrentChannelsKadrTypeSetting.Command100KadrType = (KadrTypeDescriptor) Command100KadrTypeComboBox.SelectedItem;
            }
        }

        private void Command101KadrTypeChanged()
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CurrentChannelsKadrTypeSetting.Command101KadrType = (KadrTypeDescriptor) Command101KadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// True only between a wheel or key press on a kadr-type combo box and the next
        /// SelectionChanged. This lets SelectionChanged tell user input apart from changes made by
        /// the one-way binding when Group switches.
        /// </summary>
        private bool _kadrTypeChanged;

        private void KadrTypeComboBox_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) => _kadrTypeChanged = true;

        private void KadrTypeComboBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) => _kadrTypeChanged = true;

        /// <summary>
        /// Closing the drop-down always writes the value back, whether or not the flag is set.
        /// </summary>
        private void KadrTypeComboBox_DropDownClosed(object sender, EventArgs e) => KadrTypeChanged((ComboBox) sender);

        private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change with the flag clear, such as one caused by the binding, does not
            // touch the groups. The flag is then cleared so the next binding update is ignored as
            // well.
            if (_kadrTypeChanged)
            {
                KadrTypeChanged((ComboBox) sender);
            }
            _kadrTypeChanged = false;
        }

        /// <summary>
        /// Clears a pending flag so that a later binding-driven change is not taken as user input.
        /// </summary>
        private void KadrTypeComboBox_LostFocus(object sender, RoutedEventArgs e) => _kadrTypeChanged = false;

        private void KadrTypeChanged(ComboBox cmb)
        {
            // Dispatch is by the control's x:Name. A combo box whose name matches none of these
            // strings does nothing.
            if (cmb.Name == "PeriodicKadrTypeComboBox") PeriodicKadrTypeChanged();
            if (cmb.Name == "BackgroundKadrTypeComboBox") BackgroundKadrTypeChanged();
            if (cmb.Name == "AdaptiveKadrTypeComboBox") AdaptiveKadrTypeChanged();
            if (cmb.Name == "Command100KadrTypeComboBox") Command100KadrTypeChanged();
            if (cmb.Name == "Command101KadrTypeComboBox") Command101KadrTypeChanged();
        }

        #endregion
    }
}
