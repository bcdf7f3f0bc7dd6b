/*
 * Hosts the algorithm grid and six settings panels, one per group type, all sharing that grid. The
 * constructor ties each panel to its type and the grid. Every change in the cell selection is
 * turned into one list of groups and passed to all six panels.
 */
#region Using directives

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

#endregion

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Логика взаимодействия для EncsGroupsAlgoritms.xaml
    /// </summary>
    public partial class EncsGroupsAlgoritms
    {
        public EncsGroupsAlgoritms()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the panels and AlgoritmsDataGrid exist only
            // once the XAML is loaded.
            TsSelectedGroup.Init(EncsGroupType.Ts, AlgoritmsDataGrid);
            DoubleTsSelectedGroup.Init(EncsGroupType.DoubleTs, AlgoritmsDataGrid);
            DiSelectedGroup.Init(EncsGroupType.DiscreteInformation, AlgoritmsDataGrid);
            TiSelectedGroup.Init(EncsGroupType.ScalableSumm, AlgoritmsDataGrid);
            TiiSelectedGroup.Init(EncsGroupType.IntegrSumm, AlgoritmsDataGrid);
            BitStrSelectedGroup.Init(EncsGroupType.Bitstring32, AlgoritmsDataGrid);
        }

        private void GroupsDataGrid_SelectedCellsChanged(object sender, System.Windows.Controls.SelectedCellsChangedEventArgs e)
        {
            List<EncsGroup> SelectedItems = new List<EncsGroup>();
            // Same filter as the panels' own selection: valid cells only, one entry per row,
            // IsTsOprosa groups excluded.
            SelectedItems = AlgoritmsDataGrid.SelectedCells
                .Where(c => c.IsValid)
                    .Select(cell => (EncsGroup)cell.Item)
                        .Where(g => !g.IsTsOprosa).Distinct().ToList();

            // Each panel receives the whole list and keeps only the groups of its own type.
            TsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            DoubleTsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            DiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            TiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            TiiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            BitStrSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
        }

        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Input from senders that are not DataGridCells, or from cells already in edit mode,
            // is left alone. Otherwise the cell is focused and put into edit mode, so typing
            // begins editing directly.
            var cell = sender as DataGridCell;
            if (cell == null) return;
            if (cell.IsEditing)
                return;

            cell.Focus();
            AlgoritmsDataGrid.BeginEdit();
        }
    }
}
