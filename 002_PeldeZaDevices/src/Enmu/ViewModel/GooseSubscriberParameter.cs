using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseSubscriberParameter : NotifyPropertyChanged
    {
        
    }
}
