/*
 * View model for a group panel: holds the caption and the shown group, and shows the panel only
 * while a group is set.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System.Windows;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
  public class EncsGroupMainViewModel : NotifyPropertyChanged
  {
    private string _name;
    private Group _group;

    public string Name
    {
      get => this._name;
      set
      {
        this._name = value;
        this.OnPropertyChanged(nameof (Name));
      }
    }

    public Group Group
    {
      get => this._group;
      set
      {
        this._group = value;
        this.OnPropertyChanged(nameof (Group));
        // GroupVisibility is computed from Group and has no setter, so Group's setter raises its
        // change too.
        this.OnPropertyChanged("GroupVisibility");
      }
    }

    public Visibility GroupVisibility => this.Group != null ? Visibility.Visible : Visibility.Collapsed;
  }
}
