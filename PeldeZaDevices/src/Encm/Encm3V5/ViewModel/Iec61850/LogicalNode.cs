/*
 * Represents a logical node under a logical device in an IEC 61850 model tree and builds its name
 * from an editable prefix, the LnType and an instance number. The instance number comes from the
 * node's position among siblings of the same type. Removing a node through its context-menu
 * command therefore renumbers every remaining sibling. Prefix and instance text together are held
 * to at most seven characters, and LLN0 and LPHD nodes ignore edits to either.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class LogicalNode : ModelNode
    {
        protected LogicalDevice _logicalDevice;
        /// <summary>
        /// Upper bound on Prefix length plus InstanceIDString length; both setters truncate to stay
        /// within it.
        /// </summary>
        private const int MAX_ADDITIONAL_CHARACTERS = 7;

        public override TypeNode Type { get { return TypeNode.LogicalNode; } }

        public virtual LogicalNodeType LnType { get; set; }

        public override TypeFunctionalConstrain TypeFC { get { return TypeFunctionalConstrain.None; } }

        public override bool IsCheckable { get { return false; } }

        public override System.Windows.Visibility ContextMenuItemsVisibility { get { return System.Windows.Visibility.Visible; } }

        #region Rename LogicalNode

        #region Element

        #region Prefix

        private string _prefix;
        public string Prefix
        {
            get
            {
                // Never returns null, so Name and the length checks can use it directly.
                if (!String.IsNullOrEmpty(_prefix)) return _prefix;

                return string.Empty;
            }

            set
            {
                if (LnType == LogicalNodeType.LLN0 ||
                    LnType == LogicalNodeType.LPHD)
                    return;

                _prefix = Encm3V5Features.Iec61850_Validation_LnPrefix(value);

                // Trims the prefix to leave room for the instance text: with instance "12", a
                // validated prefix "ABCDEFG" (7 + 2 = 9) becomes "ABCDE".
                if (_prefix.Length + InstanceIDString.Length > MAX_ADDITIONAL_CHARACTERS)
                    _prefix = _prefix.Substring(0, MAX_ADDITIONAL_CHARACTERS - InstanceIDString.Length);

                OnPropertyChanged("Prefix");
                // Name and DisplayName are built from the prefix, so they are raised too.
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayName");
            }
        }
        #endregion

        #region InstanceID

        private uint _instanceID;
        public uint InstanceID
        {
            get
            {
                // LLN0 has no instance number.
                if (LnType == LogicalNodeType.LLN0) return 0;

                // Recomputed on every read as one plus the count of earlier siblings with the same
                // LnType. For siblings [LLN0, XCBR, XCBR], the second XCBR gets 2. Any value
                // stored by the setter is replaced here.
                _instanceID = 1;

                foreach (LogicalNode node in this.ParentNode.Nodes)
                {
                    if (node == this) break;

                    if (node.LnType == LnType) _instanceID++;
                }

                return _instanceID;
            }

            set
            {
                // Zero is stored as 1.
                _instanceID = value == 0 ? 1 : value;

                OnPropertyChanged("InstanceID");
            }
        }

        #endregion

        #region InstanceIDString

        private string _instanceIDString;

        public string InstanceIDString
        {
            get
            {
                // Decimal text of the position-derived InstanceID.
                _instanceIDString = InstanceID.ToString();

                if (String.IsNullOrEmpty(_instanceIDString))
                {
                    if (LnType == LogicalNodeType.LLN0) return string.Empty;

                    if (String.IsNullOrEmpty(Prefix))
                    {
                        _instanceID = 1;

                        foreach (LogicalNode node in this.ParentNode.Nodes)
                        {
                            if (node == this) break;

                            if (node.LnType == LnType) _instanceID++;
                        }

                        _instanceIDString = _instanceID.ToString();
                        return _instanceIDString;
                    }

                    return string.Empty;
                }

                return _instanceIDString;
            }

            set
            {
                if (LnType == LogicalNodeType.LLN0 ||
                    LnType == LogicalNodeType.LPHD)
                    return;

                if (String.IsNullOrEmpty(value))
                {
                    _instanceIDString = string.Empty;
                }
                else if (value.Length + Prefix.Length <= MAX_ADDITIONAL_CHARACTERS)
                {
                    // The entered text fits beside the prefix, so it is parsed with the current
                    // InstanceID passed as the fallback argument.
                    InstanceID = InputValueValidator.ConvertToUint32Valid(value, InstanceID);
                    _instanceIDString = InstanceID.ToString();
                }
                else if (value.Length == 1)
                {
                    // A single character that still does not fit leaves the text empty.
                    _instanceIDString = string.Empty;
                }
                else
                {
                    // Longer text is cut to the room the prefix leaves before parsing: with prefix
                    // "AB", the entry "123456" is parsed as "12345".
                    InstanceID = InputValueValidator.ConvertToUint32Valid(value.Substring(0, MAX_ADDITIONAL_CHARACTERS - Prefix.Length), InstanceID);
                    _instanceIDString = InstanceID.ToString();
                }

                OnPropertyChanged("InstanceIDString");
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayName");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Re-raises the instance properties and the name after sibling order changes, since
        /// InstanceID is derived from that order.
        /// </summary>
        public void UpdateInstanceID()
        {
            OnPropertyChanged("InstanceID");
            OnPropertyChanged("InstanceIDString");
            UpdateName();
        }

        public override string Name
        {
            get
            {
                // For example, prefix "Q", type XCBR and the second XCBR give "QXCBR2", while LLN0
                // gets no number. Assignments to Name are ignored.
                return Prefix + LnType
                    + (LnType == LogicalNodeType.LLN0 ? "" : InstanceIDString);
            }
            set { }
        }

        #endregion

        public DelegateCommand removeLogicalNodeCommand { get; set; }

        private bool CanRemoveLogicalNode()
        {
            return this._logicalDevice.Nodes.Count >= 1;
        }

        /// <summary>
        /// Removes this node from its device and re-evaluates the device's context menu. It then
        /// renumbers all remaining siblings, because their InstanceID depends on position.
        /// </summary>
        private void RemoveLogicalNodeCommandFunction()
        {
            _logicalDevice.Nodes.Remove(this);
            _logicalDevice.UpdateLnContextMenu();

            foreach (LogicalNode node in _logicalDevice.Nodes)
            {
                node.UpdateInstanceID();
            }
        }

        /// <summary>
        /// Keeps the parent typed as LogicalDevice for the remove command and attaches a single
        /// Remove menu item.
        /// </summary>
        public LogicalNode(LogicalDevice parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
            _logicalDevice = parentNode;

            removeLogicalNodeCommand = new DelegateCommand(a => RemoveLogicalNodeCommandFunction(), p => CanRemoveLogicalNode());
            ContextMenuItem removeLogicalNodeMenuItem = new ContextMenuItem(Properties.Localization.Remove, removeLogicalNodeCommand);
            this.ContextMenuItems = new List<ContextMenuItem>();
            this.ContextMenuItems.Add(removeLogicalNodeMenuItem);
        }

        /// <summary>
        /// Does nothing here; subclasses can override it to add a data object by name.
        /// </summary>
        public virtual void AddDO(string name) { }
    }
}
