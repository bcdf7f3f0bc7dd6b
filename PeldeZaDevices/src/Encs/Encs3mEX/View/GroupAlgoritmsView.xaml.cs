/*
 * A WPF user control that edits adaptive and periodic transmission settings for groups of a single
 * type, which Init fixes. The host must call Init with that type and the shared groups grid before
 * any handler runs, because the selection property and the select-all button read that grid. The
 * host forwards selection changes to AlgoritmsDataGrid_SelectedCellsChanged, which updates the
 * view model used as the data context. Each checkbox click or text-box focus loss copies that
 * control's value to every selected group of the chosen type, except groups marked IsTsOprosa.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Логика взаимодействия для GroupAlgoritmsView.xaml
    /// </summary>
    public partial class GroupAlgoritmsView : UserControl
    {
        /// <summary>
        /// Created in the constructor and set as DataContext, so the XAML bindings read Group and
        /// Name from it.
        /// </summary>
        private EncsGroupMainViewModel thisViewModel { get; set; }
        private GroupTypeEnum _type;
        private DataGrid _groupsDataGrid;

        /// <summary>
        /// Выбранные группы
        /// </summary>
        private List<Group> SelectedItems
        {
            get
            {
                // Invalid cells are dropped and each cell is mapped to its row object. Distinct
                // then keeps a row only once however many of its cells are selected, so two cells
                // in one row plus one cell in another give two groups. Groups flagged IsTsOprosa
                // are excluded, so edits never reach them.
                return _groupsDataGrid.SelectedCells
                    .Where(c => c.IsValid)
                    .Select(cell => (Group)cell.Item)
                    .Where(g => !g.IsTsOprosa)
                    .Distinct()
                    .ToList();
            }
        }

        public GroupAlgoritmsView()
        {
            InitializeComponent();
            thisViewModel = new EncsGroupMainViewModel();
            this.DataContext = thisViewModel;
        }

        public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        public void AlgoritmsDataGrid_SelectedCellsChanged(List<Group> SelectedItems)
        {
            var SelectedGroups = SelectedItems
                .Where(g => g.GroupType.EnumIndex == (int)_type)
                .ToList();
            // Only groups of this control's type count. Group becomes the first of them, or null
            // when there are none.
            thisViewModel.Group = SelectedGroups.Count > 0 ? SelectedGroups.First() : null;
            // Name is updated only when a group exists, so an empty selection leaves the previous
            // name shown. For example, three matching groups give the short description followed
            // by " 3".
            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = String.Format("{0} {1}", thisViewModel.Group.GroupType.ShortDescription, SelectedGroups.Count);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Clearing first means only rows of this control's type end up selected.
            _groupsDataGrid.SelectedItems.Clear();
            for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                // Every grid item must be a Group, or this cast throws.
                GroupTypeEnum type = (GroupTypeEnum)((Group)_groupsDataGrid.Items[i]).GroupType.EnumIndex;
                if (type == _type)
                {
                    for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        private void AbsoluteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // GetValueOrDefault maps an indeterminate (null) checkbox state to false.
                item.CurrentGroupAdaptiveAlgoritmSetting.EnableAbsolutAlgoritm = AbsoluteCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        private void AbsoluteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // This runs on LostFocus, so the text is applied once when the user leaves the
                // box, not on each keystroke. Every matching group receives the same raw string.
                item.CurrentGroupAdaptiveAlgoritmSetting.DeltaAbsolutString = AbsoluteTextBox.Text;
            }
        }

        private void RelativeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentGroupAdaptiveAlgoritmSetting.EnableRelativeAlgoritm = RelativeCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        private void RelativeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentGroupAdaptiveAlgoritmSetting.DeltaRelativeString = RelativeTextBox.Text;
            }
        }

        private void LimitCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentGroupAdaptiveAlgoritmSetting.EnableLimitAlgoritm = LimitCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        private void LimitMinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentGroupAdaptiveAlgoritmSetting.LowerBoundString = LimitMinTextBox.Text;
            }
        }

        private void LimitMaxTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentGroupAdaptiveAlgoritmSetting.UpperBoundString = LimitMaxTextBox.Text;
            }
        }

        private void PeriodicTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // Writes to the periodic setting object, not the adaptive one used by the handlers
                // above.
                item.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = PeriodicTimeTransmitTextBox.Text;
            }
        }

        private void BackgroundTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var item in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                item.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = BackgroundTimeTransmitTextBox.Text;
            }
        }
    }
}
