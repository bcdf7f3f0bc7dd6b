/*
 * Code-behind for a control that edits the sign flag and kadr types of the groups of one type
 * selected in a DataGrid owned elsewhere. It creates its own view model as data context, and Init
 * must supply the type and grid before any handler runs. The owner forwards grid selection and
 * type changes to the two public methods, which update the group and caption shown. Edits in the
 * check box and combo boxes are copied to every selected group of this type. The combo boxes go
 * through a flag so that only user-made changes are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Логика взаимодействия для EnkmV2GroupMainView.xaml
    /// </summary>
    public partial class EnkmV2GroupMainView : UserControl
    {
        private EnkmV2GroupType _type;
        private DataGrid _groupsDataGrid;

        private EnkmV2GroupMainViewModel thisViewModel { get; set; }

        public EnkmV2GroupMainView()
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
        /// Binds the first selected group of this type. With none, Group is null and Name keeps its
        /// old caption; otherwise Name is the short description plus the match count.
        /// </summary>
        public void GroupsDataGrid_SelectedCellsChanged(List<EnkmV2Group> SelectedItems)
        {
			var selectedTypes = SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type).ToList();
			this.thisViewModel.Group = selectedTypes.Count > 0 ? selectedTypes.First() : null;
            if (this.thisViewModel.Group != null)
            {
			    this.thisViewModel.Name = String.Format("{0} {1}", this.thisViewModel.Group.Type.ShortDescription, selectedTypes.Count);
            }
        }

        /// <summary>
        /// Rebuilds the caption from the bound group's current type with a fixed count of 1, and
        /// leaves it unchanged when no group is bound.
        /// </summary>
        public void TypeComboBox_SelectionChanged()
        {
            if (this.thisViewModel.Group!=null)
            {
                this.thisViewModel.Name = String.Format("{0} 1", this.thisViewModel.Group.Type.ShortDescription);
            }
        }

        /// <summary>
        /// Replaces the grid's selection with all rows whose group type equals this control's type.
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


        private void SignCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int) this._type))
            {
                // An indeterminate check state counts as unchecked.
                group.Sign = this.SignCheckBox.IsChecked == true;
            }
        }

        private void PeriodicKadrTypeChanged()
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                // A null selection is written through as null.
                group.KadrTypes.PeriodicKadrType = (KadrTypeDescriptor)this.PeriodicKadrTypeComboBox.SelectedItem;
            }
        }

        private void BackgroundKadrTypeChanged()
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.KadrTypes.BackgroundKadrType = (KadrTypeDescriptor)this.BackgroundKadrTypeComboBox.SelectedItem;
            }
        }

        private void AdaptiveKadrTypeChanged()
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.KadrTypes.AdaptiveKadrType = (KadrTypeDescriptor)this.AdaptiveKadrTypeComboBox.SelectedItem;
            }
        }

        private void Command100KadrTypeChanged()
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.KadrTypes.Command100KadrType = (KadrTypeDescriptor)this.Command100KadrTypeComboBox.SelectedItem;
            }
        }

        private void Command101KadrTypeChanged()
        {
            foreach (var group in this.SelectedItems.Where(g => g.Type.EnumIndex == (int)this._type))
            {
                group.KadrTypes.Command101KadrType = (KadrTypeDescriptor)this.Command101KadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Set by a wheel or key press on a kadr type combo box and cleared after the next
        /// SelectionChanged or on focus loss. SelectionChanged is also raised for programmatic
        /// changes, so the flag keeps those from being written to the groups.
        /// </summary>
        private bool _kadrTypeChanged;

        private void KadrTypeComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            _kadrTypeChanged = true;
        }

        private void KadrTypeComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _kadrTypeChanged = true;
        }

        /// <summary>
        /// Closing the drop-down writes the current selection even when it did not change.
        /// </summary>
        private void KadrTypeComboBox_DropDownClosed(object sender, EventArgs e)
        {
             KadrTypeChanged((ComboBox)sender);
        }

        private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Written only if a wheel or key press came first; clearing the flag afterwards makes
            // each press allow one write.
            if(_kadrTypeChanged)
                KadrTypeChanged((ComboBox)sender);
            _kadrTypeChanged = false;
        }

        private void KadrTypeComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            _kadrTypeChanged = false;
        }

         /// <summary>
         /// Dispatches by the combo box's XAML name, so a renamed box matches none of these
         /// literals and its changes are silently dropped.
         /// </summary>
         private void KadrTypeChanged(ComboBox cmb)
        {
            if (cmb.Name == "PeriodicKadrTypeComboBox")
            {
                this.PeriodicKadrTypeChanged();
            }
            if (cmb.Name == "BackgroundKadrTypeComboBox")
            {
                this.BackgroundKadrTypeChanged();
            }
            if (cmb.Name == "AdaptiveKadrTypeComboBox")
            {
                this.AdaptiveKadrTypeChanged();
            }
            if (cmb.Name == "Command100KadrTypeComboBox")
            {
                this.Command100KadrTypeChanged();
            }
            if (cmb.Name == "Command101KadrTypeComboBox")
            {
                this.Command101KadrTypeChanged();
            }            
        }
    }
}
