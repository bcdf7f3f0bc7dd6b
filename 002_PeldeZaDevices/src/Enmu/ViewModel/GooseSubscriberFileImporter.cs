namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseSubscriberFileImporter : NotifyPropertyChanged
    {
    }
}
