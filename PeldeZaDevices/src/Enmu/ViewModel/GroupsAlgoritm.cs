namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// An algorithm of sending that the group tables show (sporadic, periodic, background,
    /// interrogations).
    /// </summary>
    public class GroupsAlgoritm : NotifyPropertyChanged
    {
        public GroupsAlgoritm(string name, GroupsTypeAlgoritms type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }

        public GroupsTypeAlgoritms Type { get; }

        public override string ToString() => Name;
    }
}
