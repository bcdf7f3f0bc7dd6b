// Stand-in for the GMapControl map control of GMap.NET.WindowsPresentation (no registry serves it
// here). It draws no map: it holds the position it is given.
using System.Windows;
using System.Windows.Controls;

namespace GMap.NET.WindowsPresentation
{
    public class GMapControl : Control
    {
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register(nameof(Position), typeof(PointLatLng), typeof(GMapControl));

        /// <summary>The centre of the map.</summary>
        public PointLatLng Position
        {
            get { return (PointLatLng)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
    }
}
