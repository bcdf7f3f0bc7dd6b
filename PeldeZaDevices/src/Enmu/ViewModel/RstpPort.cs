/*
 * Holds the RSTP settings of one switch port, each with a label and tooltip for binding. The
 * port's name is worked out from where this object sits in the view model's
 * RstpSettings.RstpPorts, so the port has to be in that collection. Path cost is clamped to a
 * range and can be edited only while AutoCost is off. Priority, PointToPoint and Edge are bytes
 * stored as given, with no range check, and their lists supply the choices shown.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class RstpPort : NotifyPropertyChanged
    {
        EnmuViewModel _viewModel;

        public string Name
        {
            get
            {
                // The name is not stored: each read looks up this port's position in RstpPorts (0
                // for the first port) and passes it on. If the port is not in the collection, -1
                // is passed.
                return EnmuFeatures.NetWork_Lan_RstpName(_viewModel, _viewModel.RstpSettings.RstpPorts.IndexOf(this));
            }
        }

        /// <summary>
        /// Call this after ports are inserted, removed or reordered, so that each row re-reads its
        /// position-based name.
        /// </summary>
        public void UpdateName()
        {   
            OnPropertyChanged("Name");
        }

        public string PathCostDescription { get { return "Path Cost"; } }
        public string PathCostToolTip { get { return PathCostDescription; } }
        /// <summary>
        /// The inverse of AutoCost, which is why the AutoCost setter also announces PathCostEnable.
        /// </summary>
        public bool PathCostEnable { get { return !AutoCost; } }
        /// <summary>
        /// Starts at 0, which is below the clamped range until a value is assigned through
        /// PathCost.
        /// </summary>
        uint _pathCost;
        public uint PathCost
        {
            get { return _pathCost; }
            set
            {
                // Clamps to the range 1 to 200000000, so 0 becomes 1 and 300000000 becomes
                // 200000000.
                _pathCost = (value < 1) ? 1 : (value > 200000000) ? 200000000 : value;
                OnPropertyChanged("PathCost");
                OnPropertyChanged("PathCostString");
            }
        }
        public string PathCostString
        {
            get { return PathCost.ToString(); }
            set
            {
                // The converted number is clamped by the PathCost setter before it is stored.
                PathCost = InputValueValidator.ConvertToUint32Valid(value, PathCost);
                OnPropertyChanged("PathCostString");
            }
        }

        public string AutoCostDescription { get { return "Auto"; } }
        public string AutoCostToolTip { get { return AutoCostDescription; } }
        bool _autoCost;
        public bool AutoCost
        {
            get { return _autoCost; }
            set
            {
                _autoCost = value;
                OnPropertyChanged("AutoCost");
                OnPropertyChanged("PathCostEnable");
            }
        }

        public string PriorityDescription { get { return "Priority"; } }
        public string PriorityToolTip { get { return PriorityDescription; } }
        public List<string> PriorityList { get; set; }
        byte _priority;
        public byte Priority
        {
            get { return _priority; }
            set
            {
                _priority = value;
                OnPropertyChanged("Priority");
            }
        }

        public string PointToPointDescription { get { return "Point To Point"; } }
        public string PointToPointToolTip { get { return PointToPointDescription; } }
        public List<string> PointToPointList { get; set; }
        byte _pointToPoint;
        public byte PointToPoint
        {
            get { return _pointToPoint; }
            set
            {
                _pointToPoint = value;
                OnPropertyChanged("PointToPoint");
            }
        }

        public string EdgeDescription { get { return "Edge"; } }
        public string EdgeToolTip { get { return EdgeDescription; } }
        public List<string> EdgeList { get; set; }
        byte _edge;
        public byte Edge
        {
            get { return _edge; }
            set
            {
                _edge = value;
                OnPropertyChanged("Edge");
            }
        }

        public RstpPort(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            // Fills in 16 entries in steps of 16, so i = 0 gives 0 and i = 15 gives 240.
            PriorityList = new List<string>(){};
            for (int i = 0; i < 16; i++ )
            {
                PriorityList.Add((i * 16).ToString());
            }
            // Each of these lists has three fixed entries.
            PointToPointList = new List<string>() { "Off", "On", "Auto"};
            EdgeList = new List<string>() { "False", "True", "Auto"};
        }

        public void UpdateVersion()
        {
        }
    }
}
