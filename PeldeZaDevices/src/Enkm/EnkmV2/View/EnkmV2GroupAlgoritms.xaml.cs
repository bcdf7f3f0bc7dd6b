/*
 * Code-behind for a control that edits algorithm settings of the groups of one type selected in a
 * DataGrid owned elsewhere. The control creates its own view model and makes it the data context.
 * Init must then supply the group type and the grid before any handler runs, since every handler
 * reads both. The owner forwards grid selection changes to AlgoritmsDataGrid_SelectedCellsChanged,
 * which picks the group shown in the view model. When a text box loses focus, its raw text is
 * written to the matching string property of every selected group of this control's type, so one
 * edit applies to many groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Логика взаимодействия для EnkmV2GroupAlgoritms.xaml
    /// </summary>
    public partial class EnkmV2GroupAlgoritms : UserControl
    {
        /// <summary>
        /// Group type this control edits; every handler ignores groups of other types in the shared
        /// grid.
        /// </summary>
        private EnkmV2GroupType _type;
        private DataGrid _groupsDataGrid;

        private EnkmV2GroupMainViewModel thisViewModel { get; set; }

        public EnkmV2GroupAlgoritms()
        {
            InitializeComponent();
            this.thisViewModel = new EnkmV2GroupMainViewModel();
            this.DataContext = this.thisViewModel;
        }

        public void Init(EnkmV2GroupType type, DataGrid GroupsDataGrid)
        {
            this._type = type;
            this._groupsDataGrid = GroupsDataGrid;
        }

        /// <summary>
        /// Rows behind the grid's valid selected cells, each listed once: three selected cells on
        /// one row yield a single group.
        /// </summary>
        private List<EnkmV2Group> SelectedItems
        {
            get
            {
                return (from cell in this._groupsDataGrid.SelectedCells
                        where cell.IsValid
                        select (EnkmV2Group)cell.Item).Distinct().ToList();
            }
        }

        /// <summary>
        /// The first matching group drives the bound view model. With no match, Group becomes null
        /// and Name keeps its previous text. For two matching groups, Name reads the type's short
        /// description followed by 2.
        /// </summary>
        public void AlgoritmsDataGrid_SelectedCellsChanged(List<EnkmV2Group> SelectedItems)
        {
            var selectedTypes = SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type).ToList();
            this.thisViewModel.Group = selectedTypes.Count > 0 ? selectedTypes.First() : null;
            if (this.thisViewModel.Group != null)
            {
                this.thisViewModel.Name = String.Format("{0} {1}", this.thisViewModel.Group.Type.ShortDescription, selectedTypes.Count);
            }
        }


        /// <summary>
        /// Replaces the grid's selection with every row whose group type equals this control's
        /// type.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this._groupsDataGrid.SelectedItems.Clear();
            for (int i = 0; i < this._groupsDataGrid.Items.Count; i++)
            {
                EnkmV2GroupType groupType = (EnkmV2GroupType)((EnkmV2Group)this._groupsDataGrid.Items[i]).Type.EnumIndex;
                if (groupType == this._type)
                {
                    for (int j = 0; j < this._groupsDataGrid.Columns.Count; j++)
                    {
                        this._groupsDataGrid.SelectedItems.Add(this._groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        private void AbsoluteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Selection is read when focus leaves, so the text goes to the groups selected at that
            // moment, not to those selected when typing began.
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.AdaptiveAlgoritm.DeltaAbsolutString = this.AbsoluteTextBox.Text;
            }
        }

        private void RelativeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.AdaptiveAlgoritm.DeltaRelativeString = this.RelativeTextBox.Text;
            }
        }

        private void LimitMinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.AdaptiveAlgoritm.LowerBoundString = this.LimitMinTextBox.Text;
            }
        }

        private void LimitMaxTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.AdaptiveAlgoritm.UpperBoundString = this.LimitMaxTextBox.Text;
            }
        }

        private void PeriodicTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.PeriodicAlgoritm.TimeTransmitString = this.PeriodicTimeTransmitTextBox.Text;
            }
        }

        private void PeriodicTimeShiftTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.PeriodicAlgoritm.TimeShiftString = this.PeriodicTimeShiftTextBox.Text;
            }
        }
    }
}
