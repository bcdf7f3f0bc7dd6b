/*
 * Models one logical node under a LogicalDevice in an IEC 61850 tree and builds its name from
 * prefix, node type and instance number. The instance number is not stored for good: it comes from
 * the node's position among same-type siblings, so removing a node makes the remaining siblings
 * refresh their numbers. Prefix and instance text share a limit of seven characters.
 */
using System.Windows;
using System.Collections.Generic;

using PeldeZa.Encs.Common;

using EnsCommon;
using PeldeZa.Properties;



namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class LogicalNode : ModelNode
	{
		public override TypeNode Type { get { return TypeNode.LogicalNode; } }

        public virtual LogicalNodeType LnType { get;  set; }


        public override TypeFunctionalConstrain TypeFC {get {return TypeFunctionalConstrain.None;}}

        public override bool IsCheckable { get { return false; } }
        public override Visibility ContextMenuItemsVisibility { get { return Visibility.Visible; } }

        protected LogicalDevice _ld;
		private const int MAX_ADDITIONAL_CHARACTERS = 7;
		private string _prefix;
		private uint _instanceID;
		private string _instanceIDString;

		public string Prefix
		{
			get { if (!string.IsNullOrEmpty(_prefix)) return _prefix; else return string.Empty;}
			set
			{
				// LLN0 and LPHD nodes ignore prefix edits.
				if (LnType == LogicalNodeType.LLN0 || LnType == LogicalNodeType.LPHD) return;

				_prefix = Encs3mEXFeatures.Iec61850_Validation_LnPrefix(value);
				// Cuts the prefix so prefix plus instance text fits in seven characters, e.g.
				// instance "12" and prefix "ABCDEF" become "ABCDE".
				if (_prefix.Length + InstanceIDString.Length > MAX_ADDITIONAL_CHARACTERS)
				{
					_prefix = _prefix.Substring(0, (MAX_ADDITIONAL_CHARACTERS - InstanceIDString.Length));					
				}
				OnPropertyChanged("Prefix");
				OnPropertyChanged("Name");
				OnPropertyChanged("DisplayName");
			}
		}

		public uint InstanceID
		{
			get 
			{
				// Any other type counts earlier siblings of the same LnType, plus one. For
				// siblings LLN0, MMXU, GGIO and then this MMXU, the result is 2. The loop casts
				// each earlier sibling to LogicalNode.
				if (LnType == LogicalNodeType.LLN0) return 0;
				else 
				{
					_instanceID = 1;
					foreach (ModelNode mnode in this.ParentNode.Nodes)
					{
						if (mnode == this) break;
						else if (((LogicalNode)mnode).LnType == this.LnType) _instanceID++;
					}
				}
				return _instanceID; 
			}

			set 
			{
				// Zero is turned into 1. The getter recounts from position on each read for types
				// other than LLN0.
				_instanceID = (value == 0) ? 1 : value;
				OnPropertyChanged("InstanceID");
			}
		}

		public string InstanceIDString
		{
			get
			{
				_instanceIDString = InstanceID.ToString();
				if(string.IsNullOrEmpty(_instanceIDString))
				{
					if(LnType == LogicalNodeType.LLN0) return string.Empty;
					else if(string.IsNullOrEmpty(Prefix)) return (_instanceIDString = InstanceID.ToString());
					else return string.Empty;
				}
				else return _instanceIDString;
			}
			set
			{
				if (LnType == LogicalNodeType.LLN0 || LnType == LogicalNodeType.LPHD) return;

				if (string.IsNullOrEmpty(value)) _instanceIDString = string.Empty;
				else if (value.Length + Prefix.Length <= MAX_ADDITIONAL_CHARACTERS)
				{
					InstanceID = InputValueValidator.ConvertToUint32Valid(value, this.InstanceID);
					_instanceIDString = InstanceID.ToString();
				}
				else if(value.Length == 1) _instanceIDString = string.Empty;
				else
				{
					InstanceID = InputValueValidator.ConvertToUint32Valid(value.Substring(0, MAX_ADDITIONAL_CHARACTERS - Prefix.Length), this.InstanceID);
					_instanceIDString = InstanceID.ToString();
				}
				OnPropertyChanged("InstanceIDString");
				OnPropertyChanged("Name");
				OnPropertyChanged("DisplayName");
			}
		}

        /// <summary>
        /// Raises change notifications so bindings read the position-derived number again.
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
				// For example, prefix "AB", type MMXU and instance 2 give "ABMMXU2". LLN0 never
				// carries an instance suffix.
				return Prefix + LnType.ToString() + ((LnType == LogicalNodeType.LLN0) ? "" : InstanceIDString);
			}
			set
			{
				// Not Use (ReadOnly)
			}
		}

        public DelegateCommand removeLogicalNodeCommand { get; set; }

        private bool CanRemoveLogicalNode()
        {
            return (_ld.Nodes.Count >= 1) ? true : false;
        }

        private void RemoveLogicalNodeCommandFunction()
        {
            _ld.Nodes.Remove(this);
            _ld.UpdateLnContextMenu();
            // Removing a node shifts sibling positions, so every remaining node re-announces its
            // instance number and name.
            foreach (LogicalNode ln in _ld.Nodes)
            {
                ln.UpdateInstanceID();
            }
        }
        public LogicalNode(LogicalDevice parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
		{
			
			// The parent is kept so the remove command can edit its Nodes list.
			this._ld = parentNode;
 
            removeLogicalNodeCommand = new DelegateCommand(a => RemoveLogicalNodeCommandFunction(), p => CanRemoveLogicalNode());

            ContextMenuItem removeLogicalNode = new ContextMenuItem(Localization.Remove, removeLogicalNodeCommand);
			ContextMenuItems = new List<ContextMenuItem>();
			ContextMenuItems.Add(removeLogicalNode);		
		}

        public virtual void AddDO(string name) { }


    }
}
