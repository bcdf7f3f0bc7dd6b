// Stand-in for the Plot control of OxyPlot.Wpf (no registry serves it for net48 here). It renders
// nothing: it holds the PlotModel it is given (from the served OxyPlot.Core) and hands axes, zoom
// and invalidation to that model.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using OxyPlot.Axes;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public class Plot : Control
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register(nameof(Model), typeof(PlotModel), typeof(Plot));

        public Plot()
        {
            Model = new PlotModel();
        }

        /// <summary>The model shown; a new empty model until another is given.</summary>
        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        /// <summary>The axes of the model.</summary>
        public ElementCollection<Axis> Axes => Model.Axes;

        public void InvalidatePlot(bool updateData = true)
        {
            Model.InvalidatePlot(updateData);
        }

        public void ZoomAllAxes(double factor)
        {
            Model.ZoomAllAxes(factor);
        }
    }
}
