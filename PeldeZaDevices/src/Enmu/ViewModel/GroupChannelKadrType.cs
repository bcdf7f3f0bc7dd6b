namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The frame types a group sends in one frame type table, per algorithm.
    /// </summary>
    public class GroupChannelKadrType : NotifyPropertyChanged
    {
        private readonly Group _group;

        public GroupChannelKadrType(Group group)
        {
            _group = group;
            var first = EnmuFeatures.GetListKadrTypes()[0];
            PeriodicKadrType = first;
            BackgroundKadrType = first;
            AdaptiveKadrType = first;
            Command100KadrType = first;
            Command101KadrType = first;
        }

        public KadrTypeDescriptor PeriodicKadrType { get; set; }
        public KadrTypeDescriptor BackgroundKadrType { get; set; }
        public KadrTypeDescriptor AdaptiveKadrType { get; set; }
        public KadrTypeDescriptor Command100KadrType { get; set; }
        public KadrTypeDescriptor Command101KadrType { get; set; }
    }
}
