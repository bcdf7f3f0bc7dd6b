/*
 * A panel that edits the settings of all selected data-grid groups of one group type at once. Init
 * must run first with the type and the shared grid, since the selection helpers and the select-all
 * button read that grid. The owner forwards grid selection changes to
 * GroupsDataGrid_SelectedCellsChanged. That method puts the first matching group in the view model
 * for display and sets the caption with the count. Each editor handler then writes its control's
 * value to every selected group of the panel's type. The kadr-type combo boxes share one flag so
 * that only user-driven changes are written.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
  public partial class GroupMainView : UserControl
  {
    private GroupTypeEnum _type;
    private DataGrid _groupsDataGrid;
    private bool _kadrTypeChanged;

    private EncsGroupMainViewModel thisViewModel { get; set; }

    /// <summary>
    /// Every selected cell yields its row's group, so a row with several selected cells appears
    /// many times until Distinct collapses it. Groups with IsTsOprosa set are left out, so editors
    /// never change them.
    /// </summary>
    private List<Group> SelectedItems => this._groupsDataGrid.SelectedCells
      .Where(c => c.IsValid)
      .Select(cell => (Group) cell.Item)
      .Where(g => !g.IsTsOprosa)
      .Distinct()
      .ToList();

    public GroupMainView()
    {
      this.InitializeComponent();
      this.thisViewModel = new EncsGroupMainViewModel();
      this.DataContext = thisViewModel;
    }

    public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
    {
      this._type = type;
      this._groupsDataGrid = GroupsDataGrid;
    }

    /// <summary>
    /// The list comes from the caller and is filtered again to this panel's type.
    /// </summary>
    public void GroupsDataGrid_SelectedCellsChanged(List<Group> SelectedItems)
    {
      List<Group> list = SelectedItems.Where(g => g.GroupType.EnumIndex == (int) this._type).ToList();
      // Only the first matching group is shown. Setting null collapses the panel through
      // GroupVisibility.
      this.thisViewModel.Group = list.Count > 0 ? list.First() : null;
      // On no match the old Name is left in place, but it is hidden with the panel.
      if (this.thisViewModel.Group == null)
        return;
      // The caption is the type's short description plus the match count: three selected groups of
      // this type give "<description> 3".
      this.thisViewModel.Name = $"{this.thisViewModel.Group.GroupType.ShortDescription} {list.Count}";
    }

    public void TypeComboBox_SelectionChanged()
    {
      // When a group is shown, the caption count resets to 1.
      if (this.thisViewModel.Group == null)
        return;
      this.thisViewModel.Name = $"{this.thisViewModel.Group.GroupType.ShortDescription} 1";
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // Clears the grid's selection, then selects only the rows whose group type is this panel's
      // type.
      this._groupsDataGrid.SelectedItems.Clear();
      for (int index1 = 0; index1 < this._groupsDataGrid.Items.Count; ++index1)
      {
        // The row's group type index is cast to the enum so it can be compared with the panel's
        // type.
        GroupTypeEnum enumIndex = (GroupTypeEnum) ((Group) this._groupsDataGrid.Items[index1]).GroupType.EnumIndex;
        if (enumIndex == this._type)
        {
          for (int index2 = 0; index2 < this._groupsDataGrid.Columns.Count; ++index2)
            this._groupsDataGrid.SelectedItems.Add(this._groupsDataGrid.Items[index1]);
        }
      }
    }

    /// <summary>
    /// Like the other editors, this one writes the measurement type only to selected groups of
    /// this panel's type.
    /// </summary>
    private void TitTypeComboBoxChanged()
    {
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.TitType = (EnumDescriptor) this.TitTypeComboBox.SelectedItem;
    }

    private void TitTypeComboBox_DropDownClosed(object sender, EventArgs e) => this.TitTypeComboBoxChanged();

    /// <summary>
    /// Narrows the distinct, non-IsTsOprosa selection to groups of this panel's type. It is read
    /// again on every edit, so it follows the current grid selection.
    /// </summary>
    private List<Group> SelectedItemsOfType() => this.SelectedItems.Where(g => g.GroupType.EnumIndex == (int) this._type).ToList();

    private void SignCheckBox_Click(object sender, RoutedEventArgs e)
    {
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.Sign = this.SignCheckBox.IsChecked.GetValueOrDefault();
    }

    private void ConvertToFloatCheckBox_Click(object sender, RoutedEventArgs e)
    {
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.ConvertToFloat = this.ConvertToFloatCheckBox.IsChecked.GetValueOrDefault();
    }

    private void CoefTransformationStringTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
      // Written on focus loss, not on each keystroke.
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.CoefTransformationString = this.CoefTransformationStringTextBox.Text;
    }

    private void NotMergeAlgoritmCheckBox_Click(object sender, RoutedEventArgs e)
    {
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.NotMergeAlgoritm = this.NotMergeAlgoritmCheckBox.IsChecked.GetValueOrDefault();
    }

    private void PeriodicKadrTypeChanged()
    {
      // The periodic, background, adaptive, Command100 and Command101 writers all follow the same
      // pattern. Each writes its combo's selection into the group's
      // CurrentChannelsKadrTypeSetting.
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.CurrentChannelsKadrTypeSetting.PeriodicKadrType = (KadrTypeDescriptor) this.PeriodicKadrTypeComboBox.SelectedItem;
    }

    private void BackgroundKadrTypeChanged()
    {
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.CurrentChannelsKadrTypeSetting.BackgroundKadrType = (KadrTypeDescriptor) this.BackgroundKadrTypeComboBox.SelectedItem;
    }

    private void AdaptiveKadrTypeChanged()
    {
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.CurrentChannelsKadrTypeSetting.AdaptiveKadrType = (KadrTypeDescriptor) this.AdaptiveKadrTypeComboBox.SelectedItem;
    }

    private void Command100KadrTypeChanged()
    {
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.CurrentChannelsKadrTypeSetting.Command100KadrType = (KadrTypeDescriptor) this.Command100KadrTypeComboBox.SelectedItem;
    }

    private void Command101KadrTypeChanged()
    {
      foreach (Group selectedItem in this.SelectedItemsOfType())
        selectedItem.CurrentChannelsKadrTypeSetting.Command101KadrType = (KadrTypeDescriptor) this.Command101KadrTypeComboBox.SelectedItem;
    }

    /// <summary>
    /// Wheel and key input mark the next selection change as a user edit. Changes made by the
    /// one-way binding when the shown group switches leave the flag clear and are not written back.
    /// </summary>
    // A wheel over a combo box without keyboard focus does not change it, so sets no flag.
    private void KadrTypeComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e) => this._kadrTypeChanged |= ((ComboBox) sender).IsKeyboardFocusWithin;

    private void KadrTypeComboBox_PreviewKeyDown(object sender, KeyEventArgs e) => this._kadrTypeChanged = true;

    /// <summary>
    /// Closing the drop-down writes the current selection whether the flag is set or not.
    /// </summary>
    private void KadrTypeComboBox_DropDownClosed(object sender, EventArgs e) => this.KadrTypeChanged((ComboBox) sender);

    private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (this._kadrTypeChanged)
        this.KadrTypeChanged((ComboBox) sender);
      // The flag is cleared after every selection change, so one wheel or key event allows at most
      // one write.
      this._kadrTypeChanged = false;
    }

    /// <summary>
    /// Focus loss drops a pending flag, so a later binding-driven change is not written.
    /// </summary>
    private void KadrTypeComboBox_LostFocus(object sender, RoutedEventArgs e) => this._kadrTypeChanged = false;

    private void KadrTypeChanged(ComboBox cmb)
    {
      // The combo box is chosen by its Name. A name outside these five writes nothing.
      if (cmb.Name == "PeriodicKadrTypeComboBox")
        this.PeriodicKadrTypeChanged();
      if (cmb.Name == "BackgroundKadrTypeComboBox")
        this.BackgroundKadrTypeChanged();
      if (cmb.Name == "AdaptiveKadrTypeComboBox")
        this.AdaptiveKadrTypeChanged();
      if (cmb.Name == "Command100KadrTypeComboBox")
        this.Command100KadrTypeChanged();
      if (!(cmb.Name == "Command101KadrTypeComboBox"))
        return;
      this.Command101KadrTypeChanged();
    }
  }
}
