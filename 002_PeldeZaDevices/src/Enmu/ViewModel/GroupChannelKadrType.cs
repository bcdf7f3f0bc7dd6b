using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GroupChannelKadrType : NotifyPropertyChanged
    {
        public GroupChannelKadrType(Group group) { }
    }
}
