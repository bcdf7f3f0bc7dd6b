/*
 * Code-behind for a panel that edits the settings of groups selected in a shared grid, limited to
 * one group type. Init supplies that type and the grid. The host then forwards selection changes,
 * which set the view model to the first matching group and a caption with the match count. Each
 * editor handler reads its control and writes the value to every selected group of the panel's
 * type, skipping IsTsOprosa groups. Frame-type combo boxes write when their drop-down closes, or
 * on a selection change only after a key press or focused wheel turn, tracked by one shared flag.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Логика взаимодействия для GroupMainView.xaml
    /// </summary>
    public partial class GroupMainView
    {        
        /// <summary>
        /// Group type this panel edits; set by Init and compared with each group's
        /// GroupType.EnumIndex.
        /// </summary>
        private GroupTypeEnum _type;
        /// <summary>
        /// Grid owned by the host; Init must run before any handler that reads the selection, or
        /// this is null.
        /// </summary>
        private DataGrid _groupsDataGrid;
        /// <summary>
        /// Set by a key press or focused wheel turn on a frame-type combo box so that the next
        /// SelectionChanged writes to the groups; cleared after that change and on focus loss.
        /// </summary>
        private bool _kadrTypeChanged;

        /// <summary>
        /// ViewModel данного представления
        /// </summary>
        private EncsGroupMainViewModel thisViewModel { get; set; }

        /// <summary>
        /// Each selected cell yields its row item, so Distinct reduces a row with four selected
        /// cells to one Group; every valid cell's item must be a Group for the cast to succeed.
        /// Groups with IsTsOprosa set are dropped, so no editor changes them.
        /// </summary>
        private List<Group> SelectedItems =>
            (from c in _groupsDataGrid.SelectedCells
             where c.IsValid
             select (Group)c.Item).Distinct().Where(g => g.IsTsOprosa == false).ToList();

        public GroupMainView()
        {
            InitializeComponent();

            this.thisViewModel = new EncsGroupMainViewModel();

            this.DataContext = this.thisViewModel;
        }
        /// <summary>
        /// Метод, инициализирующий контекст представления
        /// </summary>
        public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        /// <summary>
        /// Unlike the SelectedItems property, the list passed in by the host is filtered only by
        /// type, not by IsTsOprosa.
        /// </summary>
        public void GroupsDataGrid_SelectedCellsChanged(List<Group> SelectedItems)
        {
            var list = SelectedItems.ToList().Where(g => g.GroupType.EnumIndex == (int)_type).ToList();             
            // With no selected group of this type, Group becomes null, which collapses the panel
            // and leaves Name as it was.
            thisViewModel.Group = list.Count > 0 ? list.First() : null;

            if (thisViewModel.Group != null)
            {
                // The caption is the type's short description plus how many selected groups match,
                // e.g. three matching groups give the description followed by 3.
                thisViewModel.Name = $"{thisViewModel.Group.GroupType.ShortDescription} {list.Count}";
            }
        }

        public void TypeComboBox_SelectionChanged()
        {
            if (thisViewModel.Group != null)
            {
                // Writes a count of 1 whatever the number of selected groups.
                thisViewModel.Name = $"{thisViewModel.Group.GroupType.ShortDescription} 1";
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The selection is cleared first, so afterwards only rows of this panel's type are
            // selected, including IsTsOprosa rows, which the editors still skip.
            _groupsDataGrid.SelectedItems.Clear();
            for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                // Every grid item is cast to Group; its enum index is turned back into
                // GroupTypeEnum to compare with the panel's type.
                var type = (GroupTypeEnum)((Group)_groupsDataGrid.Items[i]).GroupType.EnumIndex; 
                if (type == this._type)
                {
                    // Бежим в цикле по количеству колонок
                    for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        private void TitTypeComboBoxChanged()
        {
            // Like the other editors, it writes the type only to selected groups of this panel's
            // type, except IsTsOprosa ones.
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {                                
                // The value in the combo box when the drop-down closes is applied to each group,
                // even if the user left it unchanged.
                group.TitType = (EnumDescriptor)TitTypeComboBox.SelectedItem;
            }
        }

        #region Обработчики событий

        private void TitTypeComboBox_DropDownClosed(object sender, EventArgs e)
        {
            this.TitTypeComboBoxChanged();
        }

        private void SignCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {
                // An indeterminate check box, whose IsChecked is null, is written as false; the
                // other check-box handlers follow the same rule.
                group.Sign = SignCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        private void ConvertToFloatCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {
                group.ConvertToFloat = ConvertToFloatCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        private void CoefTransformationStringTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {
                // The text is applied only when the box loses focus, so typing alone leaves the
                // groups unchanged.
                group.CoefTransformationString = CoefTransformationStringTextBox.Text;
            }
        }

        private void NotMergeAlgoritmCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {
                group.NotMergeAlgoritm = NotMergeAlgoritmCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        #region Обработчики событий изменения типов кадров

        /// <summary>
        /// Вызывается, если после выбора необходимого значения в списке
        /// возвращаем фокус на список или окно
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e">EventArgs</param>
        private void KadrTypeComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Closing the drop-down always applies the current selection, whatever caused it.
            this.KadrTypeChanged((ComboBox)sender);
        }

        /// <summary>
        /// Вызывается, если предыдущее событие не произошло из-за медленного клика 
        /// мышки (или с перемещением ее по экрану) на выбранном значении
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Without a preceding key press or focused wheel turn, the change is not written here;
            // a mouse pick is applied when the drop-down closes.
            if (_kadrTypeChanged)
            {
                this.KadrTypeChanged((ComboBox)sender);
            }
            // The flag is reset after every selection change, so one key press or wheel turn
            // allows one write.
            _kadrTypeChanged = false;
        }

        /// <summary>
        /// Вызывается при потере фокуса
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e">RoutedEventArgs</param>
        private void KadrTypeComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the box drops a pending flag, so a later selection change that did not come
            // from the keyboard or wheel is not written to the groups.
            _kadrTypeChanged = false;
        }

        /// <summary>
        /// Событие, вызывающееся мышью при пролистывании ComboBox
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e">MouseWheelEventArgs</param>
        private void KadrTypeComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A wheel over a combo box without keyboard focus does not change it, so sets no flag.
            if (((ComboBox)sender).IsKeyboardFocusWithin)
            {
                _kadrTypeChanged = true;
            }
        }
        /// <summary>
        /// Событие, вызывающееся клавиатурой при пролистывании ComboBox
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e">KeyEventArgs</param>
        private void KadrTypeComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key sets the flag, including keys that do not change the selection; the flag
            // then waits for the next SelectionChanged or focus loss.
            _kadrTypeChanged = true;
        }

        /// <summary>
        /// Обработчик изменения типа кадра
        /// </summary>
        /// <param name="cmb"></param>
        private void KadrTypeChanged(ComboBox cmb)
        {
            // Dispatch is by the control's Name string, so these strings must match the combo
            // boxes' names; a box with any other name changes nothing.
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

        /// <summary>
        /// Обработчик изменения типа кадра "Периодический"
        /// </summary>
        private void PeriodicKadrTypeChanged()
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {                                
                // Writes into each group's CurrentChannelsKadrTypeSetting, which must be non-null
                // for every selected group of this type; the other frame-type handlers do the same
                // for their own field.
                group.CurrentChannelsKadrTypeSetting.PeriodicKadrType = (KadrTypeDescriptor)PeriodicKadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Обработчик изменения типа кадра "Фоновый"
        /// </summary>
        private void BackgroundKadrTypeChanged()
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {                                
                group.CurrentChannelsKadrTypeSetting.BackgroundKadrType = (KadrTypeDescriptor)BackgroundKadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Обработчик изменения типа кадра "Адаптивный"
        /// </summary>
        private void AdaptiveKadrTypeChanged()
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {
                group.CurrentChannelsKadrTypeSetting.AdaptiveKadrType = (KadrTypeDescriptor)AdaptiveKadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Обработчик изменения типа кадра "По команде 100h"
        /// </summary>
        private void Command100KadrTypeChanged()
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {
                group.CurrentChannelsKadrTypeSetting.Command100KadrType = (KadrTypeDescriptor)Command100KadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Обработчик изменения типа кадра "По команде 101h"
        /// </summary>
        private void Command101KadrTypeChanged()
        {
            var list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in list)
            {
                group.CurrentChannelsKadrTypeSetting.Command101KadrType = (KadrTypeDescriptor)Command101KadrTypeComboBox.SelectedItem;
            }
        }

        #endregion //Обработчики событий изменения типов кадров

        #endregion //Обработчики событий
    }
}
