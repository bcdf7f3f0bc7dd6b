/*
 * A WPF control that edits the settings of one group type for the rows selected in a grid supplied
 * by its host. Init must run before any handler, because SelectedItems and Button_Click read the
 * stored grid and type. Each control handler writes that control's current value into every
 * selected group of the stored type whose IsTsOprosa is false. The host calls the two public
 * change methods to refresh the view model's Group and caption. Kadr type combo boxes write to
 * groups only after the drop-down closes, or after a selection change that follows wheel or key
 * input.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

#endregion

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
  /// <summary>
  ///   Interaction logic for EncsGroupMainView.xaml
  /// </summary>
  public partial class EncsGroupMainView : UserControl
  {
    private EncsGroupType _type;

    private DataGrid _groupsDataGrid;
    /// <summary>
    /// Set by wheel or key input so that the next SelectionChanged counts as a user edit. It is
    /// cleared after that event and on lost focus, so a selection change from any other source
    /// writes nothing to the groups.
    /// </summary>
    private bool _kadrTypeChanged;

    public EncsGroupMainView()
    {
      InitializeComponent();

      thisViewModel = new EncsGroupMainViewModel();
      DataContext = thisViewModel;
    }

    private EncsGroupMainViewModel thisViewModel { get; set; }


    private List<EncsGroup> SelectedItems
    {
      get
      {
        // A row yields one selected cell per column, so Distinct reduces them to one group per
        // row. Every grid item must be an EncsGroup for the cast to succeed.
        var selectItems =
          _groupsDataGrid.SelectedCells.Where(c => c.IsValid).Select(cell => (EncsGroup) cell.Item).Where(g => !g.IsTsOprosa).Distinct();
        return selectItems.ToList();
      }
    }


    /// <summary>
    /// Without this call _groupsDataGrid stays null, and every handler that reads SelectedItems
    /// throws.
    /// </summary>
    public void Init(EncsGroupType type, DataGrid GroupsDataGrid)
    {
      _type = type;
      _groupsDataGrid = GroupsDataGrid;
    }


    public void GroupsDataGrid_SelectedCellsChanged(List<EncsGroup> SelectedItems)
    {
      // The caller's list is used here, not the SelectedItems property, so groups with IsTsOprosa
      // set are counted. For example, three matching groups with short description "X" give the
      // caption "X 3" and Group set to the first of them.
      var selectedList = SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type).ToList();
      thisViewModel.Group = selectedList.Count > 0 ? selectedList.First() : null;
      if (thisViewModel.Group != null)
      {
        thisViewModel.Name = String.Format("{0} {1}", thisViewModel.Group.GroupType.ShortDescription,
          selectedList.Count);
      }
    }

    /// <summary>
    /// Resets the count in the caption to 1. The caption is left unchanged when no group is
    /// selected.
    /// </summary>
    public void TypeComboBox_SelectionChanged()
    {
      if (thisViewModel.Group != null)
      {
        thisViewModel.Name = String.Format("{0} 1", thisViewModel.Group.GroupType.ShortDescription);
      }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // Clearing first leaves only the rows of this control's type selected.
      _groupsDataGrid.SelectedItems.Clear();
      for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
      {
        // EnumIndex is cast back to EncsGroupType and compared with the type given to Init.
        var currentGroupType = (EncsGroupType) ((EncsGroup) _groupsDataGrid.Items[i]).GroupType.EnumIndex;

        if (currentGroupType == _type)
        {
          for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
          {
            _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
          }
        }
      }
    }

    private void TiiTypeComboBoxChanged()
    {
      foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
      {
        // The value is applied on drop-down close, so scrolling through the list leaves the groups
        // unchanged.
        group.TiiType = (EnumDescriptor) TiiTypeComboBox.SelectedItem;
      }
    }

    private void TiiTypeComboBox_DropDownClosed(object sender, EventArgs e)
    {
      TiiTypeComboBoxChanged();
    }

    private void SignCheckBox_Click(object sender, RoutedEventArgs e)
    {
      foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
      {
        // "== true" maps an unchecked or indeterminate box to false.
        group.Sign = SignCheckBox.IsChecked == true;
      }
    }

    private void ConvertToFloatCheckBox_Click(object sender, RoutedEventArgs e)
    {
      foreach (EncsGroup group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
      {
        group.ConvertToFloat = ConvertToFloatCheckBox.IsChecked == true;
      }
    }

    private void CoefTransformationStringTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
      foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
      {
        // The text is applied on lost focus, so the groups are not updated on every keystroke.
        group.CoefTransformationString = CoefTransformationStringTextBox.Text;
      }
    }

    private void NotMergeAlgoritmCheckBox_Click(object sender, RoutedEventArgs e)
    {
      foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
      {
        group.NotMergeAlgoritm = NotMergeAlgoritmCheckBox.IsChecked == true;
      }
    }

    private void PeriodicKadrTypeChanged()
    {
      foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
      {
        // This method and the four below it are reached only through KadrTypeChanged.
        group.CurrentChannelsKadrTypeSetting.PeriodicKadrType = (KadrTypeDescriptor) PeriodicKadrTypeComboBox.SelectedItem;
      }
    }

    private void BackgroundKadrTypeChanged()
    {
      foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
      {
        group.CurrentChannelsKadrTypeSetting.BackgroundKadrType = (KadrTypeDescriptor)BackgroundKadrTypeComboBox.SelectedItem;
      }
    }

    private void AdaptiveKadrTypeChanged()
    {
      foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
      {
        group.CurrentChannelsKadrTypeSetting.AdaptiveKadrType = (KadrTypeDescriptor)AdaptiveKadrTypeComboBox.SelectedItem;
      }
    }


    private void Command100KadrTypeChanged()
    {
      foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
      {
        group.CurrentChannelsKadrTypeSetting.Command100KadrType = (KadrTypeDescriptor)Command100KadrTypeComboBox.SelectedItem;
      }
    }

    private void Command101KadrTypeChanged()
    {
      foreach (var group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
      {
        group.CurrentChannelsKadrTypeSetting.Command101KadrType = (KadrTypeDescriptor) Command101KadrTypeComboBox.SelectedItem;
      }
    }



    private void KadrTypeComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      _kadrTypeChanged = true;
    }

    private void KadrTypeComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      _kadrTypeChanged = true;
    }

    private void KadrTypeComboBox_DropDownClosed(object sender, EventArgs e)
    {
      // Closing the drop-down applies the current selection even when it did not change.
      KadrTypeChanged((ComboBox) sender);
    }

    private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // The flag is reset after every selection change, so one key or wheel step applies one
      // value.
      if ((_kadrTypeChanged)) KadrTypeChanged((ComboBox) sender);
      _kadrTypeChanged = false;
    }

    private void KadrTypeComboBox_LostFocus(object sender, RoutedEventArgs e)
    {
      _kadrTypeChanged = false;
    }

    /// <summary>
    /// Dispatch is by the control's Name, which must match the name set in XAML. A combo box with
    /// any other name changes nothing.
    /// </summary>
    private void KadrTypeChanged(ComboBox cmb)
    {
      if (cmb.Name == "PeriodicKadrTypeComboBox")
        PeriodicKadrTypeChanged();

      if (cmb.Name == "BackgroundKadrTypeComboBox")
        BackgroundKadrTypeChanged();

      if (cmb.Name == "AdaptiveKadrTypeComboBox")
        AdaptiveKadrTypeChanged();



      if (cmb.Name == "Command100KadrTypeComboBox")
        Command100KadrTypeChanged();

      if (cmb.Name == "Command101KadrTypeComboBox")
        Command101KadrTypeChanged();
    }

  }
}
