using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GroupsAlgoritm : NotifyPropertyChanged
    {
        public GroupsAlgoritm(string name, GroupsTypeAlgoritms type) { }
    }
}
