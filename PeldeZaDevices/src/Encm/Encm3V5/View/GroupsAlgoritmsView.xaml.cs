/*
 * Code-behind for a WPF user control in which six selected-group panels share one data grid of
 * groups. The constructor gives each panel a group type and the grid. Each time the grid's cell
 * selection changes, the distinct groups under the selected cells, minus those flagged IsTsOprosa,
 * go to all six panels. Typing into a cell that is not being edited focuses it and starts edit
 * mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Interaction logic for GroupsAlgoritmsView.xaml
    /// </summary>
    public partial class GroupsAlgoritmsView : UserControl
    {
        public GroupsAlgoritmsView()
        {
            InitializeComponent();
            // InitializeComponent must run first so that these named panels and the grid exist;
            // every panel is given the same grid.
            TsSelectedGroup.Init(GroupTypeEnum.Ts, AlgoritmsDataGrid);
            DoubleTsSelectedGroup.Init(GroupTypeEnum.DoubleTs, AlgoritmsDataGrid);
            DiSelectedGroup.Init(GroupTypeEnum.DiscreteInformation, AlgoritmsDataGrid);
            TiSelectedGroup.Init(GroupTypeEnum.ScalableSumm, AlgoritmsDataGrid);
            TiiSelectedGroup.Init(GroupTypeEnum.IntegrSumm, AlgoritmsDataGrid);
            BitStrSelectedGroup.Init(GroupTypeEnum.Bitstring32, AlgoritmsDataGrid);
        }
        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            List<Group> selectedGroups = new List<Group>();

            // Each item is cast straight to Group, so every row item must be a Group or the cast
            // throws. Several selected cells in one row give the same Group, and Distinct keeps it
            // once. This replaces the empty list made above.
            selectedGroups = AlgoritmsDataGrid.SelectedCells.Where(c => c.IsValid).Select(
                (cell) =>
                {
                    var item = cell;
                    return (Group)item.Item;
                }).Where(g => !g.IsTsOprosa).Distinct().ToList();
            // Every panel receives the same list, which is empty when no valid cell is selected.
            TsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            DoubleTsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            DiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            TiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            TiiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
            BitStrSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(selectedGroups);
        }

        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var cell = sender as DataGridCell;
            if (cell == null)
                return;

            // While the cell is already editing, the typed text goes to its editor, so edit mode
            // is not started again.
            if (cell.IsEditing)
                return;

            // Focusing first makes this cell the grid's current cell, which BeginEdit acts on.
            cell.Focus();
            AlgoritmsDataGrid.BeginEdit();
        }
    }
}
