/*
 * Wraps an observable list of GprsMessage items that starts empty and can be replaced through the
 * setter.
 */
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsMessages : NotifyPropertyChanged
{
    public ObservableCollection<GprsMessage> Messages { get; set; }

    public GprsMessages()
    {
        Messages = new ObservableCollection<GprsMessage>();
    }
}
