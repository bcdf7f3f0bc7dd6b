/*
 * Represents one logical node under a logical device in the IEC 61850 model tree, whose displayed
 * name is built from an editable prefix, the node type and an instance number. The instance number
 * is not kept as entered: each read recomputes it from the node's position among siblings of the
 * same type. Removing a node through its context-menu command therefore renumbers the rest, and
 * each remaining sibling is told to refresh. Prefix and instance text share a seven-character
 * budget, and LLN0 and LPHD nodes ignore edits to the prefix and the instance text.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class LogicalNode : ModelNode
    {
        protected LogicalDevice _ld;

        /// <summary>
        /// Upper bound on the combined length of Prefix and InstanceIDString; each of those setters
        /// trims the value being set so that the pair fits within it.
        /// </summary>
        private const int MAX_ADDITIONAL_CHARACTERS = 7;

        public override TypeNode Type { get { return TypeNode.LogicalNode; } }

        public virtual LogicalNodeType LnType { get; set;}

        public override TypeFunctionalConstrain TypeFC { get { return TypeFunctionalConstrain.None; } }

        public override bool IsCheckable { get { return false; } }

        private string _prefix;
        public string Prefix
        {
            get
            {
                // A null backing field reads as an empty string, so Name concatenation and the
                // length checks in the setters always see a string.
                if (!string.IsNullOrEmpty(_prefix))
                {
                    return _prefix;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // LLN0 and LPHD keep their prefix; assignments to them are dropped without any
                // change notification.
                if (LnType == LogicalNodeType.LLN0 || LnType == LogicalNodeType.LPHD)
                {
                    return;
                }

                _prefix = Encs3mV2Features.Iec61850_Validation_LnPrefix(value);

                // Trims the prefix so that prefix plus instance text fits the limit; for example,
                // with instance "12" the prefix "ABCDEFG" (9 characters together) is cut to
                // "ABCDE".
                if (_prefix.Length + InstanceIDString.Length > MAX_ADDITIONAL_CHARACTERS)
                {
                    _prefix = _prefix.Substring(0, MAX_ADDITIONAL_CHARACTERS - InstanceIDString.Length);
                }

                // Name and DisplayName are derived from the prefix, so they are announced as well.
                OnPropertyChanged("Prefix");
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayName");
            }
        }

        private uint _instanceID;
        public uint InstanceID 
        {
            get 
            { 
                // LLN0 always reports instance 0.
                if (LnType == LogicalNodeType.LLN0)
                {
                    return 0;
                }

                // Rebuilt on every read as one plus the count of earlier siblings with the same
                // LnType, so it follows list order and overwrites whatever the setter stored. For
                // siblings LLN0, GGIO, MMXU, GGIO(this) the result is 2. Each sibling is cast to
                // LogicalNode for the comparison.
                _instanceID = 1;
                foreach (ModelNode node in ParentNode.Nodes)
                {
                    if (node == this)
                    {
                        break;
                    }

                    if ((node as LogicalNode).LnType == LnType)
                    {
                        _instanceID++;
                    }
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

        private string _instanceIDString;
        public string InstanceIDString
        {
            get 
            {
                // The returned text comes from the computed InstanceID on every read.
                _instanceIDString = InstanceID.ToString();
                if (string.IsNullOrEmpty(_instanceIDString))
                {
                    if (LnType == LogicalNodeType.LLN0)
                    {
                        return string.Empty;
                    }
                    else if (string.IsNullOrEmpty(Prefix))
                    {
                        _instanceID = 1;
                        foreach (ModelNode node in ParentNode.Nodes)
                        {
                            if (node == this)
                            {
                                break;
                            }

                            if ((node as LogicalNode).LnType == LnType)
                            {
                                _instanceID++;
                            }
                        }

                        _instanceIDString = _instanceID.ToString();
                        return _instanceIDString;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                return _instanceIDString;
            }
            set 
            {
                if (LnType == LogicalNodeType.LLN0 || LnType == LogicalNodeType.LPHD)
                {
                    return;
                }

                // An empty entry clears the stored text.
                if (string.IsNullOrEmpty(value))
                {
                    _instanceIDString = string.Empty;
                }
                else if (value.Length + Prefix.Length <= MAX_ADDITIONAL_CHARACTERS)
                {
                    InstanceID = InputValueValidator.ConvertToUint32Valid(value, InstanceID);
                    _instanceIDString = InstanceID.ToString();
                }
                else if (value.Length == 1)
                {
                    _instanceIDString = string.Empty;
                }
                else
                {
                    InstanceID = InputValueValidator.ConvertToUint32Valid(value.Substring(0, MAX_ADDITIONAL_CHARACTERS - Prefix.Length), InstanceID);
                    _instanceIDString = InstanceID.ToString();
                }
                OnPropertyChanged("InstanceIDString");
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Called on each sibling after a removal, so bindings re-read the position-based instance
        /// number and the rebuilt name.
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
                // LLN0 gets no instance suffix; for example, prefix "Q1", type GGIO and instance 2
                // give "Q1GGIO2".
                return Prefix + LnType + (LnType == LogicalNodeType.LLN0 ? "" : InstanceIDString);
            }
            // Assignments are ignored, because the name is always derived.
            set { }
        }

        public override Visibility ContextMenuItemsVisibility { get { return Visibility.Visible; } }

        public DelegateCommand removeLogicalNodeCommand
        {
            get; set;
        }
        private bool CanRemoveLogicalNode()
        {
            return _ld.Nodes.Count >= 1;
        }
        private void RemoveLogicalNodeCommandFunction()
        {
            // Removing this node shifts the positions of later siblings, so after the device's
            // context menu is refreshed every remaining node is renumbered.
            _ld.Nodes.Remove(this);
            _ld.UpdateLnContextMenu();
            foreach (ModelNode node in _ld.Nodes)
            {
                (node as LogicalNode).UpdateInstanceID();
            }
        }

        public LogicalNode(LogicalDevice parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
            // Kept typed as LogicalDevice for the remove command.
            _ld = parentNode;
            removeLogicalNodeCommand = new DelegateCommand((a) => { RemoveLogicalNodeCommandFunction(); }, (a) => { return CanRemoveLogicalNode(); });

            // Each logical node's context menu holds the single Remove entry.
            ContextMenuItem RemoveItem = new ContextMenuItem(Localization.Remove, removeLogicalNodeCommand);
            ContextMenuItems = new System.Collections.Generic.List<ContextMenuItem>();
            ContextMenuItems.Add(RemoveItem);
        }

        /// <summary>
        /// The base implementation adds nothing.
        /// </summary>
        public virtual void AddDO(string name)
        {

        }
      
    }
}
