/*
 * Lets the user edit adaptive and periodic algorithm settings for one group type, applying them to
 * groups selected in a DataGrid owned elsewhere. Init must run before any handler, because every
 * handler reads the grid stored there. The owner pushes selection changes through
 * AlgoritmsDataGrid_SelectedCellsChanged, which picks the group the view model shows. Edits in the
 * controls are copied to every selected group of this control's type, taken from the grid's
 * selected cells, skipping groups whose IsTsOprosa is true.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    public partial class GroupAlgoritmsView : UserControl
    {
        /// <summary>
        /// View model created in the constructor and set as DataContext, so the XAML bindings show
        /// its Group and Name.
        /// </summary>
        EncsGroupMainViewModel thisViewModel { get; set; }
        /// <summary>
        /// Group type this control edits; set by Init and compared against GroupType.EnumIndex in
        /// every filter.
        /// </summary>
        private GroupTypeEnum _type;

        private DataGrid _groupsDataGrid;

        public GroupAlgoritmsView()
        {
            InitializeComponent();

            thisViewModel = new EncsGroupMainViewModel();            

            DataContext = thisViewModel;
        }

        /// <summary>
        /// Stores the type filter and the shared grid; until this is called, _groupsDataGrid is
        /// null and any handler that reads it throws.
        /// </summary>
        public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        /// <summary>
        /// Called by the owner with the grid's current selection, which may hold groups of other
        /// types.
        /// </summary>
        public void AlgoritmsDataGrid_SelectedCellsChanged(List<Group> SelectedItems)
        {
            // Keeps only groups of this control's type; the first becomes the displayed group, or
            // null when none match, in which case Name keeps its old value.
            List<Group> selectedItemsOfThisType = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type).ToList();

            thisViewModel.Group = (selectedItemsOfThisType.Count > 0) ? selectedItemsOfThisType.First() : null;
            if(thisViewModel.Group != null)
            {
                // Name joins the type's short description and the matching count, e.g. "X 3" for
                // three selected groups whose description is "X".
                thisViewModel.Name = string.Format("{0} {1}", thisViewModel.Group.GroupType.ShortDescription, selectedItemsOfThisType.Count);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Clearing first makes the resulting selection exactly the rows of this type,
            // replacing whatever was selected before.
            _groupsDataGrid.SelectedItems.Clear();

            for (int j = 0; j < _groupsDataGrid.Items.Count; j++)
            {
                // The row's type index is cast back to the enum to compare with _type.
                GroupTypeEnum type = (GroupTypeEnum)((Group)_groupsDataGrid.Items[j]).GroupType.EnumIndex;
                if (type == _type)
                {
                    for (int i = 0; i < _groupsDataGrid.Columns.Count; i++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[j]);
                    }
                }
            }
        }

        private void AbsoluteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // An indeterminate (null) checkbox state counts as unchecked.
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableAbsolutAlgoritm = (AbsoluteCheckBox.IsChecked.GetValueOrDefault()) ? true : false;
            }
        }

        private void AbsoluteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // Copies the raw text only when focus is lost, so typing alone changes no group.
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaAbsolutString = AbsoluteTextBox.Text;
            }
        }

        private void RelativeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableRelativeAlgoritm = (RelativeCheckBox.IsChecked.GetValueOrDefault()) ? true : false;
            }
        }

        private void RelativeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaRelativeString = RelativeTextBox.Text;
            }
        }

        private void LimitCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableLimitAlgoritm = (LimitCheckBox.IsChecked.GetValueOrDefault()) ? true : false;
            }
        }

        private void LimitMinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.LowerBoundString = LimitMinTextBox.Text;
            }
        }

        private void LimitMaxTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.UpperBoundString = LimitMaxTextBox.Text;
            }
        }

        private void PeriodicTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = PeriodicTimeTransmitTextBox.Text;
            }
        }

        private void BackgroundTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // Writes the same property as PeriodicTimeTransmitTextBox_LostFocus, so whichever
                // box loses focus last sets the value.
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = BackgroundTimeTransmitTextBox.Text;
            }
        }

        private List<Group> SelectedItems
        {
            get 
            {
                // Cells are mapped to their row items, so a row with several selected cells yields
                // repeats that Distinct collapses; cells failing IsValid are dropped before the
                // cast.
                return _groupsDataGrid.SelectedCells.Where(c => c.IsValid == true).Select(cell =>
                {
                    DataGridCellInfo _cell = cell;
                    return (Group)_cell.Item;
                }).Where(g => g.IsTsOprosa == false).Distinct().ToList();
            }
        }
    }    
}
