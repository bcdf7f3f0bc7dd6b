/*
 * Holds the name of one answer entry and raises a Name change notification on every assignment,
 * even an unchanged one.
 */
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel;

public class GprsAnswer : NotifyPropertyChanged
{
    private string _name;

    public string Name
    {
        get => _name;
        set
        {
            _name = value;
            OnPropertyChanged("Name");
        }
    }

    public GprsAnswer(string name)
    {
        Name = name;
    }
}
