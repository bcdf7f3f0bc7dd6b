namespace SNMPDiagWPF
{
    /// <summary>
    /// A change of position: latitude, longitude and the distance.
    /// </summary>
    public class PointFloat
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
        public double PosDelta { get; set; }
    }
}
