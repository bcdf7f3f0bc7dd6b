/*
 * Wraps an observable list of GprsAnswer items that starts empty and can be replaced through the
 * setter.
 */
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsAnswers : NotifyPropertyChanged
{
    public ObservableCollection<GprsAnswer> Answers { get; set; }

    public GprsAnswers()
    {
        Answers = new ObservableCollection<GprsAnswer>();
    }
}
