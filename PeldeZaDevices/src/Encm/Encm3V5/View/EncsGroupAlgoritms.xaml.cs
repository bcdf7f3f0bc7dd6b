/*
 * Edits the adaptive and periodic algorithm settings of groups selected in a groups grid owned by
 * the caller, limited to one group type. Init must be called first to supply that type and grid.
 * Each handler reads the grid's selection through SelectedItems and writes its control's value
 * into every matching group. The caller passes selections to
 * AlgoritmsDataGrid_SelectedCellsChanged, which fills the view model behind the bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для EncsGroupAlgoritms.xaml
    /// </summary>
    public partial class EncsGroupAlgoritms : UserControl
    {
        #region FIELDS

        /// <summary>
        /// Group type this control edits; it is compared as an int with each group's
        /// GroupType.EnumIndex.
        /// </summary>
        private EncsGroupType _type;

        #endregion FIELDS

        #region PROPERTIES

        private EncsGroupMainViewModel thisViewModel { set; get; }

        /// <summary>
        /// Stays null until Init runs, so SelectedItems and the handlers throw if used before that.
        /// </summary>
        private DataGrid _groupsDataGrid;

        #endregion PROPERTIES

        #region PROPERTIES READONLY

        /// <summary>
        /// Invalid cells are dropped, each cell's item is cast to EncsGroup, and IsTsOprosa groups
        /// are excluded. Distinct collapses the several cells of one row into one entry. Filtering
        /// by type is left to callers.
        /// </summary>
        private List<EncsGroup> SelectedItems
        {
            get
            {
                return this._groupsDataGrid
                    .SelectedCells
                    .Where(c => c.IsValid)
                    .Select(cell => (EncsGroup) cell.Item)
                    .Where(g => !g.IsTsOprosa)
                    .Distinct()
                    .ToList();
            }
        }

        #endregion PROPERTIES READONLY

        #region Construct

        public EncsGroupAlgoritms()
        {
            InitializeComponent();
            // The view model becomes the DataContext, so the XAML shows whatever group
            // AlgoritmsDataGrid_SelectedCellsChanged puts there.
            this.thisViewModel = new EncsGroupMainViewModel();
            DataContext = this.thisViewModel;
        }

        public void Init(EncsGroupType type, DataGrid GroupsDataGrid)
        {
            this._type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        public void AlgoritmsDataGrid_SelectedCellsChanged(List<EncsGroup> SelectedItems)
        {
            // For example, three selected groups with two of this type set Group to the first
            // match and Name to its short description followed by 2.
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int) this._type)
                .ToList();
            this.thisViewModel.Group = list.Count > 0 ? list.First() : null;
            // With no match, Group becomes null and Name keeps its previous text.
            if (this.thisViewModel.Group != null)
            {
                this.thisViewModel.Name = string.Format("{0} {1}", thisViewModel.Group.GroupType.ShortDescription, list.Count); 
            }
        }

        #endregion Construct

        #region Events

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Clearing first leaves the selection holding only rows of this control's type.
            this._groupsDataGrid.SelectedItems.Clear();
            for(int i=0; i<this._groupsDataGrid.Items.Count; i++)
            {
                // Every grid item is cast, so the grid must hold only EncsGroup items.
                var type = (EncsGroupType) ((EncsGroup) this._groupsDataGrid.Items[i]).GroupType.EnumIndex;
                if (type == this._type)
                {
                    for(int j=0; j<this._groupsDataGrid.Columns.Count; j++)
                    {
                        this._groupsDataGrid.SelectedItems.Add(this._groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        private void AbsoluteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked == true turns both unchecked and indeterminate into false. Like every
            // handler below, this writes the value to all selected groups of this type, not only
            // the one shown.
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) this._type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableAbsolutAlgoritm = AbsoluteCheckBox.IsChecked == true;
            }
        }

        private void AbsoluteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The raw text is written when the box loses focus, through the setting's string
            // property.
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) this._type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaAbsolutString = AbsoluteTextBox.Text;                
            }
        }

        private void RelativeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)this._type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableRelativeAlgoritm = RelativeCheckBox.IsChecked == true;
            }
        }

        private void RelativeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)this._type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaRelativeString = RelativeTextBox.Text;
            }
        }

        private void LimitCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)this._type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableLimitAlgoritm = LimitCheckBox.IsChecked == true;
            }
        }

        private void LimitMinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)this._type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.LowerBoundString = LimitMinTextBox.Text;
            }
        }

        private void LimitMaxTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)this._type))
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.UpperBoundString = LimitMaxTextBox.Text;
            }
        }

        private void PeriodicTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)this._type))
            {
                // Periodic timing is kept in a separate settings object from the adaptive settings
                // above.
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = PeriodicTimeTransmitTextBox.Text;
            }
        }

        private void BackgroundTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)this._type))
            {
                // This writes the same property as the periodic text box, so whichever box loses
                // focus last sets the value.
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = BackgroundTimeTransmitTextBox.Text;
            }
        }


        #endregion Events
    }
}
