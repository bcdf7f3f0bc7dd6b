/*
 * Edits the adaptive and periodic transmission settings of one group type, using groups selected
 * in a DataGrid owned by the caller. The constructor creates the view model and makes it the
 * DataContext. Init must run before any handler, because every handler reads the grid and the type
 * it stores. The caller reports selection changes, and the view model then shows the first
 * matching group and how many match. Check boxes on click and text boxes on losing focus copy
 * their value into each selected group of this type whose IsTsOprosa is false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Логика взаимодействия для EncsGroupAlgoritms.xaml
    /// </summary>
    public partial class EncsGroupAlgoritms : UserControl
    {
        /// <summary>
        /// Supplied by the caller through Init; the handlers read its selected cells and rows.
        /// </summary>
        private DataGrid _groupsDataGrid;
        private EncsGroupMainViewModel thisViewModel { get;  set; } 
        /// <summary>
        /// Only groups whose GroupType.EnumIndex equals this value are shown or changed.
        /// </summary>
        private EncsGroupType _type;

        public EncsGroupAlgoritms()
        {
            this.InitializeComponent();
            thisViewModel = new EncsGroupMainViewModel();
            this.DataContext = thisViewModel;
        }

        public void Init(EncsGroupType type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        /// <summary>
        /// Evaluated anew on every access. A row with several selected cells yields its group once
        /// per cell, and Distinct collapses these repeats; for example, three selected cells in one
        /// row give one group.
        /// </summary>
        private List<EncsGroup> SelectedItems  => _groupsDataGrid.SelectedCells
            .Where(c => c.IsValid)
            .Select(cell => (EncsGroup) cell.Item)
            .Where(g => g.IsTsOprosa == false)
            .Distinct()
            .ToList();

        public void AlgoritmsDataGrid_SelectedCellsChanged(List<EncsGroup> SelectedItems)
        {
            // The parameter hides the SelectedItems property, so the caller's list is filtered
            // here, and IsTsOprosa groups in that list are not excluded.
            List<EncsGroup> items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type).ToList();
            // With no match, Group becomes null and Name keeps its previous text. With two
            // matches, Group is the first one and Name is its ShortDescription followed by " 2".
            thisViewModel.Group = items.Count > 0?items.First():null;
            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = $"{thisViewModel.Group.GroupType.ShortDescription} {items.Count}";
            }
        }
        /// <summary>
        /// Выделяем все группы одного типа
        /// </summary>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing first leaves the selection holding only groups of this control's type.
            _groupsDataGrid.SelectedItems.Clear();
            for (var i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                // The stored enum index is cast back to EncsGroupType so it can be compared with
                // _type.
                var gt = (EncsGroupType)((EncsGroup) _groupsDataGrid.Items[i]).GroupType.EnumIndex;
                if (gt == _type)
                {
                    for (var j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        private void AbsoluteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Each handler filters the selection by _type again and writes the control's value
            // into every remaining group. A null IsChecked counts as false.
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableAbsolutAlgoritm = AbsoluteCheckBox.IsChecked == true;
            }
        }

        /// <summary>
        /// Text boxes apply only on LostFocus, so typing alone changes no group until focus moves
        /// away.
        /// </summary>
        private void AbsoluteTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaAbsolutString = AbsoluteTextBox.Text;
            }
        }

        private void RelativeCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableRelativeAlgoritm = RelativeCheckBox.IsChecked == true;
            }
        }

        private void RelativeTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaRelativeString = RelativeTextBox.Text;
            }
        }

        private void LimitCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableLimitAlgoritm = LimitCheckBox.IsChecked == true;
            }
        }

        private void LimitMinTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.LowerBoundString = LimitMinTextBox.Text;
            }
        }

        private void LimitMaxTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.UpperBoundString = LimitMaxTextBox.Text;
            }
        }

        private void PeriodicTimeTransmitTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // Periodic timing is stored in the periodic setting object, separate from the
                // adaptive one used by the handlers above.
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = PeriodicTimeTransmitTextBox.Text;
            }
        }

        private void BackgroundTimeTransmitTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = BackgroundTimeTransmitTextBox.Text;
            }
        }
    }
}
