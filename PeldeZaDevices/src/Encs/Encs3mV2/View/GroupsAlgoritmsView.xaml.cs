/*
 * Code-behind for a WPF control that pairs one grid of groups with six selected-group panels. The
 * constructor links each panel to a group type and the grid. Each selection change sends the
 * distinct selected groups to all six panels, leaving out those whose IsTsOprosa is set. Typing
 * into a cell that is not being edited focuses that cell and starts editing it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Логика взаимодействия для GroupsAlgoritmsView.xaml
    /// </summary>
    public partial class GroupsAlgoritmsView : UserControl
    {
        public GroupsAlgoritmsView()
        {
            InitializeComponent();
            
            // This runs after InitializeComponent because the named elements are only assigned
            // there. Every panel receives the same grid with a different GroupTypeEnum value.
            TsSelectedGroup.Init(GroupTypeEnum.Ts, AlgoritmsDataGrid);
            DoubleTsSelectedGroup.Init(GroupTypeEnum.DoubleTs, AlgoritmsDataGrid);
            DiSelectedGroup.Init(GroupTypeEnum.DiscreteInformation, AlgoritmsDataGrid);
            TiSelectedGroup.Init(GroupTypeEnum.ScalableSumm, AlgoritmsDataGrid);
            TiiSelectedGroup.Init(GroupTypeEnum.IntegrSumm, AlgoritmsDataGrid);
            BitStrSelectedGroup.Init(GroupTypeEnum.Bitstring32, AlgoritmsDataGrid);
        }

        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            var selectedGroups = new List<Group>();
            // Each valid cell's row item is cast to Group, so a row item of another type throws.
            // Distinct collapses cells from one row, so three cells in row A and two in row B
            // yield two groups.
            selectedGroups = AlgoritmsDataGrid.SelectedCells.Where(c => c.IsValid)
                                                            .Select(cell => (Group)cell.Item)
                                                            .Where(g => !g.IsTsOprosa)
                                                            .Distinct()
                                                            .ToList();
            // All six panels get the same list, which is empty when no group qualifies.
            TsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            DoubleTsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            DiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            TiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            TiiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            BitStrSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
        }

        /// <summary>
        /// Перехват ввода
        /// </summary>
        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any sender that is not a DataGridCell is ignored.
            var cell = sender as DataGridCell;
            if (cell is null)
            {
                return;
            }

            // A cell that is already editing keeps its editor, and the text goes to it unchanged.
            if (cell.IsEditing)
            {
                return;
            }

            // Focusing first makes this cell the grid's current cell, so BeginEdit opens this cell
            // rather than another one.
            cell.Focus();
            AlgoritmsDataGrid.BeginEdit();
        }
    }
}
