/*
 * Pairs an editor item with its device parameter, so LogicViewer can find the item drawn for a
 * parameter by reference when it rebuilds connections.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using Es.Devices.Common.Forms;
    using EnsCommon;

    public class LogicViewItemMapping : NotifyPropertyChanged
    {
        #region Properties
        public LogicViewItem Item { get; set; }

        public ParameterAddress Parameter { get; set; }
        #endregion

        #region Constructors
        public LogicViewItemMapping(LogicViewItem item, ParameterAddress parameter)
        {
            Item = item;
            Parameter = parameter;
        }
        #endregion
    }
}
