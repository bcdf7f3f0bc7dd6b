/*
 * A WPF control that keeps six group panels in step with the selection in one shared grid. The
 * constructor binds each panel to a group type and that grid. Each selection change rebuilds the
 * list of selected groups and hands the same list to every panel. Typing into a cell that is not
 * being edited starts editing it.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// Логика взаимодействия для GroupsAlgoritmsView.xaml
    /// </summary>
    public partial class GroupsAlgoritmsView : UserControl
    {
        public GroupsAlgoritmsView ()
        {
            InitializeComponent ();

            // Every panel gets the same grid and differs only in its group type.
            TsSelectedGroup.Init ( GroupTypeEnum.Ts, AlgoritmsDataGrid );
            DoubleTsSelectedGroup.Init ( GroupTypeEnum.DoubleTs, AlgoritmsDataGrid );
            DiSelectedGroup.Init ( GroupTypeEnum.DiscreteInformation, AlgoritmsDataGrid );
            TiSelectedGroup.Init ( GroupTypeEnum.ScalableSumm, AlgoritmsDataGrid );
            TiiSelectedGroup.Init ( GroupTypeEnum.IntegrSumm, AlgoritmsDataGrid );
            BitStrSelectedGroup.Init ( GroupTypeEnum.Bitstring32, AlgoritmsDataGrid );
        }

        private void GroupsDataGrid_SelectedCellsChanged ( object sender, SelectedCellsChangedEventArgs e )
        {
            List<Group> selectedGroups = new List<Group> ();

            // Invalid cells are skipped. Several selected cells in one row share one item, so
            // Distinct collapses them: three cells of one row give one Group. Groups whose
            // IsTsOprosa is true are dropped.
            selectedGroups = AlgoritmsDataGrid.SelectedCells
                .Where ( c => c.IsValid )
                .Select ( cell =>
                {
                    // The cast fails at run time if a row item is not a Group.
                    return ( Group ) cell.Item;
                } )
                .Where ( g => g.IsTsOprosa == false )
                .Distinct ()
                .ToList ();

            // Each panel receives the same list, which is empty when nothing qualifies.
            TsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged ( selectedGroups );
            DoubleTsSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged ( selectedGroups );
            DiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged ( selectedGroups );
            TiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged ( selectedGroups );
            TiiSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged ( selectedGroups );
            BitStrSelectedGroup.AlgoritmsDataGrid_SelectedCellsChanged ( selectedGroups );
        }

        /// <summary>
        /// Редактирование строки в одну строку
        /// </summary>
        private void TextBlock_PreviewTextInput ( object sender, TextCompositionEventArgs e )
        {
            var cell = sender as DataGridCell;

            if ( cell == null ) return;

            // A cell that is already editing returns early, so its editor gets the typed text.
            if ( cell.IsEditing == true ) return;

            // Focusing the cell first makes it the grid's current cell, which BeginEdit then
            // edits.
            cell.Focus ();
            AlgoritmsDataGrid.BeginEdit ();
        }
    }
}
