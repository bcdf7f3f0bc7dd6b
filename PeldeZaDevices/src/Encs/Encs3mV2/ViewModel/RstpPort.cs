/*
 * Per-port RSTP settings for one LAN: path cost with an automatic option, priority, point-to-point
 * mode and edge mode. The port's display name is derived from its position in the view model's LAN
 * list rather than stored. Priority, point-to-point and edge values are kept as bytes, and their
 * display lists are filled in the constructor.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class RstpPort : NotifyPropertyChanged
    {
        #region LAN Settings
        private Encs3mV2ViewModel _viewModel;
        public string Name
        {
            get
            {
                // Finds the LAN entry whose Rstp is this object and adds 1 to its index, so the
                // port of the second LAN is named "LAN-2". If no entry matches, FirstOrDefault
                // gives null, IndexOf returns -1, and the name is "LAN-0".
                return $"LAN-{_viewModel.NetWorkLans.ListNetWorkLans.IndexOf(_viewModel.NetWorkLans.ListNetWorkLans.Where(x => x.Rstp == this).FirstOrDefault()) + 1}";
            }
        }
        /// <summary>
        /// Name is computed, not stored, so callers raise it after the LAN list changes order or
        /// content.
        /// </summary>
        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
        }
        #endregion
        #region PathCost
        public string PathCostDescription { get { return "Path Cost"; } }
        public string PathCostToolTip { get { return PathCostDescription; } }
        /// <summary>
        /// The path cost field is editable only while AutoCost is off. The AutoCost setter raises
        /// this name as well.
        /// </summary>
        public bool PathCostEnable { get { return !AutoCost; } }

        private uint _pathCost;
        public uint PathCost
        {
            get { return _pathCost; }
            set
            {
                // Clamps to the range 1–200000000: 0 is stored as 1, and 250000000 is stored as
                // 200000000. The string twin goes through this setter too.
                _pathCost = value < 1 ? 1 : (value > 200000000 ? 200000000 : value);
                OnPropertyChanged(nameof(PathCost));
                OnPropertyChanged(nameof(PathCostString));
            }
        }
        public string PathCostString
        {
            get { return PathCost.ToString(); }
            set
            {
                PathCost = InputValueValidator.ConvertToUint32Valid(value, PathCost);
                OnPropertyChanged(nameof(PathCostString));
            }
        }
        #endregion
        #region Auto
        public string AutoCostDescription { get { return "Auto"; } }
        public string AutoCostToolTip { get { return AutoCostDescription; } }
        private bool _autoCost;
        public bool AutoCost
        {
            get { return _autoCost; }
            set
            {
                _autoCost = value;
                OnPropertyChanged(nameof(AutoCost));
                OnPropertyChanged(nameof(PathCostEnable));
            }
        }
        #endregion
        #region Priority
        public string PriorityDescription { get { return "Priority"; } }
        public string PriorityToolTip { get { return PriorityDescription; } }
        public List<string> PriorityList { get; set; }

        private byte _priority;
        public byte Priority
        {
            get { return _priority; }
            set
            {
                _priority = value;
                OnPropertyChanged(nameof(Priority));
            }
        }
        #endregion
        #region PointToPoint
        public string PointToPointDescription { get { return "Point To Point"; } }
        public string PointToPointToolTip { get { return PointToPointDescription; } }
        public List<string> PointToPointList { get; set; }

        private byte _pointToPoint;
        public byte PointToPoint
        {
            get { return _pointToPoint; }
            set
            {
                _pointToPoint = value;
                OnPropertyChanged(nameof(PointToPoint));
            }
        }
        #endregion
        #region Edge
        public string EdgeDescription { get { return "Edge"; } }
        public string EdgeToolTip { get { return EdgeDescription; } }
        public List<string> EdgeList { get; set; }

        private byte _edge;
        public byte Edge
        {
            get { return _edge; }
            set
            {
                _edge = value;
                OnPropertyChanged(nameof(Edge));
            }
        }
        #endregion
        public RstpPort(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            PriorityList = new List<string>();
            // Produces 16 strings in steps of 16: "0", "16", …, "240".
            for (int i = 0; i < 16; i++)
            {
                PriorityList.Add((i * 16).ToString());
            }
            // Both lists hold three choices, with "Auto" last.
            PointToPointList = new List<string>
            {
                "Off",
                "On",
                "Auto"
            };

            EdgeList = new List<string>
            {
                "False",
                "True",
                "Auto"
            };
        }
        public void UpdateVersion()
        {

        }
    }
}
