/*
 * A WPF control that edits the adaptive and periodic transmission settings of the groups of one
 * type selected in a data grid it does not own. Init must run before any handler, because it
 * supplies the type filter and the grid. Before that, _groupsDataGrid is null. The owner forwards
 * selection changes to AlgoritmsDataGrid_SelectedCellsChanged, which gives the view model a sample
 * group and a count label. Each checkbox click or text box focus loss then writes the control's
 * value into every selected group of that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Enmu.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// Логика взаимодействия для GroupAlgoritmsView.xaml
    /// </summary>
    public partial class GroupAlgoritmsView : UserControl
    {
       
        private GroupTypeEnum _type;
        private DataGrid _groupsDataGrid;
        private GroupMainViewModel thisViewModel { get; set; }
       
        /// <summary>
        /// Built from the valid selected cells, so a row with several selected cells gives one
        /// group through Distinct. Groups whose IsTsOprosa is true are dropped, so edits never
        /// reach them.
        /// </summary>
        private List<Group> SelectedItems
        {
            get
            {
                return _groupsDataGrid.SelectedCells.Where((DataGridCellInfo c) => c.IsValid).Select((cell => (Group)cell.Item)).Distinct().Where(g => !g.IsTsOprosa).ToList();
            }
        }
        public GroupAlgoritmsView()
        {
            InitializeComponent();
            thisViewModel = new GroupMainViewModel();
            DataContext = thisViewModel;
        }

        /// <summary>
        /// Stores the group type this control edits and the shared grid that the selection handlers
        /// and the select-all button read.
        /// </summary>
        public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        /// <summary>
        /// Example: if the selection holds three groups of _type and two of other types, Group
        /// becomes the first of the three and Name becomes its ShortDescription followed by " 3".
        /// With no match, Group is null and Name keeps its previous text.
        /// </summary>
        public void AlgoritmsDataGrid_SelectedCellsChanged(List<Group> SelectedItems)
        {
            var groups = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type).ToList();
            thisViewModel.Group = groups.Count > 0 ? groups.First() : null;
            if(thisViewModel.Group != null)
            {
                thisViewModel.Name = string.Format("{0} {1}", thisViewModel.Group.GroupType.ShortDescription, groups.Count);
            }
        }

        /// <summary>
        /// Clears the grid's selection and then selects each row whose group has this control's
        /// type. Rows of other types stay unselected.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _groupsDataGrid.SelectedItems.Clear();
            for (var i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                // The cast expects every grid item to be a Group.
                var g_type = (GroupTypeEnum)((Group)_groupsDataGrid.Items[i]).GroupType.EnumIndex;
                if (g_type == _type)
                {
                    for(var j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        /// <summary>
        /// An indeterminate checkbox (null IsChecked) is written as false.
        /// </summary>
        private void AbsoluteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Filtering again by _type leaves selected groups of other types unchanged, although
            // they share the grid.
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableAbsolutAlgoritm = AbsoluteCheckBox.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// The text is written only when focus leaves the box, not on each keystroke, and goes into
        /// the string property as typed.
        /// </summary>
        private void AbsoluteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaAbsolutString = AbsoluteTextBox.Text;
            }
        }

        private void RelativeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableRelativeAlgoritm = RelativeCheckBox.IsChecked.GetValueOrDefault();
            }
        }

        private void RelativeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaRelativeString = RelativeTextBox.Text;
            }
        }

        private void LimitCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableLimitAlgoritm = LimitCheckBox.IsChecked.GetValueOrDefault();
            }
        }

        private void LimitMinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.LowerBoundString = LimitMinTextBox.Text;
            }
        }

        private void LimitMaxTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.UpperBoundString = LimitMaxTextBox.Text;
            }
        }

        private void PeriodicTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = PeriodicTimeTransmitTextBox.Text;
            }
        }

        private void BackgroundTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = BackgroundTimeTransmitTextBox.Text;
            }
        }
    }
}
