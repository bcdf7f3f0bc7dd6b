/*
 * Hosts the group algorithm grid and six per-type settings panels. The constructor binds each
 * panel to one group type and to AlgoritmsDataGrid. Every grid selection change is turned into a
 * distinct list of groups and handed to all six panels. Typing into a cell that is not being
 * edited puts the grid into edit mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    public partial class EncsGroupsAlgoritms
    {
        public EncsGroupsAlgoritms()
        {
            InitializeComponent();
            TsSelectedGroup.Init(EncsGroupType.Ts, AlgoritmsDataGrid);
            DoubleTsSelectedGroup.Init(EncsGroupType.DoubleTs, AlgoritmsDataGrid);
            DiSelectedGroup.Init(EncsGroupType.DiscreteInformation, AlgoritmsDataGrid);
            TiSelectedGroup.Init(EncsGroupType.ScalableSumm, AlgoritmsDataGrid);
            TiiSelectedGroup.Init(EncsGroupType.IntegrSumm, AlgoritmsDataGrid);
            BitStrSelectedGroup.Init(EncsGroupType.Bitstring32, AlgoritmsDataGrid);
        }
        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            List<EncsGroup> SelectedItems = new List<EncsGroup>();
            // Selected cells are reduced to distinct groups without IsTsOprosa set, so each panel
            // gets one entry per row. Each panel then filters by its own type.
            SelectedItems = AlgoritmsDataGrid.SelectedCells.Where(c => c.IsValid).Select(cell => (EncsGroup)cell.Item).Where(g => g.IsTsOprosa == false).ToList().Distinct().ToList();
            TsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            DoubleTsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            DiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            TiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            TiiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
            BitStrSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged(SelectedItems);
        }
        /// <summary>
        /// Only a cell that is not already editing is focused before BeginEdit, so the grid edits
        /// that cell. Other senders and cells already in edit return untouched.
        /// </summary>
        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            DataGridCell GroupViewCell = sender as DataGridCell;
            if (GroupViewCell == null)
            {
                return;
            }
            if (GroupViewCell.IsEditing)
            {
                return;
            }
            GroupViewCell.Focus();
            AlgoritmsDataGrid.BeginEdit();
            return;
        }
    }
}
