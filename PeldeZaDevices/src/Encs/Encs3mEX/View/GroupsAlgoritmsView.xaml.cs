/*
 * Wires six group-editing controls, each bound to a different group type, to one shared algorithms
 * grid and forwards grid selection changes to all of them. On a selection change, it collects the
 * distinct Group rows behind valid cells, drops groups with IsTsOprosa set, and passes that same
 * list to every control. Typing into a cell that is not being edited focuses it and starts
 * editing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Connection;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Логика взаимодействия для GroupsAlgoritmsView.xaml
    /// </summary>
    public partial class GroupsAlgoritmsView
    {
        public GroupsAlgoritmsView()
        {
            InitializeComponent();
            // Init runs after InitializeComponent because the named controls and AlgoritmsDataGrid
            // exist only once it has run.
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
            // Several selected cells in one row share a Group item. Distinct collapses them, so
            // three cells of one row give one entry.
            selectedGroups = AlgoritmsDataGrid.SelectedCells
                .Where(c => c.IsValid)
                .Select((cell) =>
                {
                    var selectedCell = cell;
                    return (Group)selectedCell.Item;
                })
                .Where(g => !g.IsTsOprosa)
                .Distinct()
                .ToList();

            // Every control gets the same list, which is empty when no valid cell is selected.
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
            if (cell == null) return;
            // An already-editing cell is left alone so that keystrokes reach its open editor
            // instead of restarting the edit.
            if (cell.IsEditing) return;
            // Focusing first lets BeginEdit, which acts on the grid's current cell, target the
            // cell being typed into.
            cell.Focus();
            AlgoritmsDataGrid.BeginEdit();
        }
    }
}
