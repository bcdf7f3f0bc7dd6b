using PeldeZa.Encs.Common;
using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class LogicalNode : ModelNode
	{
		protected LogicalDevice _ld;

		public override TypeNode Type => TypeNode.LogicalNode;

		public virtual LogicalNodeType LnType { get; set; }

		public override TypeFunctionalConstrain TypeFC => TypeFunctionalConstrain.None;

		public override bool IsCheckable => false;

		public override Visibility ContextMenuItemsVisibility => Visibility.Visible;

		private const int MAX_ADDITIONAL_CHARACTERS = 7; //Максимальное кол-во символов Префикса и Номера

		private string _prefix; //Префикс LN

		public string Prefix
		{
			get
			{
				if (!string.IsNullOrEmpty(_prefix))
					return _prefix;

				return string.Empty;
			}

			set
			{
				// LLN0 and LPHD nodes never take a prefix; assignments to them are ignored and
				// raise no change notification.
				if (LnType == LogicalNodeType.LLN0 || LnType == LogicalNodeType.LPHD)
					return;

				_prefix = EnmuFeatures.Iec61850_Validation_LnPrefix(value);

				//проверяем общую длину префикса и индекса
				if (_prefix.Length + InstanceIDString.Length > MAX_ADDITIONAL_CHARACTERS)
					_prefix = _prefix.Substring(0, MAX_ADDITIONAL_CHARACTERS - InstanceIDString.Length);

				OnPropertyChanged(nameof(Prefix));
				OnPropertyChanged(nameof(Name));
				OnPropertyChanged(nameof(DisplayName));
			}
		}

		private uint _instanceID; //Номер LN


		//Если мы удаляем какую-то ноду, то мы должны обновить ее номер и номер всех нод имеющих такой же тип, во всех LogicalDevice
		public uint InstanceID
		{
			// The stored value is ignored: the number is recomputed on every read as 1 plus the
			// count of earlier siblings of the same LnType, so removing a node renumbers the ones
			// after it.
			get
			{
				if (LnType == LogicalNodeType.LLN0)
					return 0;
				
				_instanceID = 1;
				// Every sibling is cast to LogicalNode, so ParentNode.Nodes must hold only
				// LogicalNode items or the cast yields null and the access throws.
				foreach (var node in ParentNode.Nodes)
				{
					if (node == this)
						break;

					if ((node as LogicalNode).LnType == LnType)
						_instanceID++;
				}

				return _instanceID;
			}

			set
			{
				// Zero is coerced to 1 so a named node always carries a number.
				_instanceID = value != 0 ? value : 1;
				OnPropertyChanged(nameof(InstanceID));
			}
		}


		private string _instanceIDString;       //строковое свойство для преобразования Int со значением в строку

		//используется для привязки к текстбоксу
		public string InstanceIDString             
		{
			get
			{
				// A uint always formats to a non-empty string, so the branch below does not run
				// and the value shown is always the computed sibling position.
				_instanceIDString = InstanceID.ToString();

				if (string.IsNullOrEmpty(_instanceIDString))
				{
					if (LnType == LogicalNodeType.LLN0) //Если это узел LLN0, то свойство InstanceIDString должно быть пустым
						return string.Empty;

					if (string.IsNullOrEmpty(Prefix))
					{
						_instanceID = 1;
						foreach (var node in ParentNode.Nodes)
						{
							if (node == this)
								break;

							if ((node as LogicalNode).LnType == LnType)
								_instanceID++;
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
				// LLN0 and LPHD instance numbers are fixed; edits to them are dropped.
				if (LnType == LogicalNodeType.LPHD || LnType == LogicalNodeType.LLN0)
					return;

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
					// Input that is too long is truncated to the remaining budget before parsing;
					// with prefix "ABCDE", "1234" becomes "12".
					InstanceID = InputValueValidator.ConvertToUint32Valid(value.Substring(0, MAX_ADDITIONAL_CHARACTERS - Prefix.Length), InstanceID);
					_instanceIDString = InstanceID.ToString();
				}

				OnPropertyChanged(nameof(InstanceIDString));
				OnPropertyChanged(nameof(Name));
				OnPropertyChanged(nameof(DisplayName));
			}
		}

		//Нужно для того чтобы обновить InstanceID у всех нод типа LN в коллекции, т.к. они иммеют одинаковый тип
		public void UpdateInstanceID()
		{
			OnPropertyChanged(nameof(InstanceID));
			OnPropertyChanged(nameof(InstanceIDString));
			//При удалении LN, нам нужно также обновлять имя узла
			//т.к. на следующих нодах послу удаляемой меняется InstanceID
			//При этом если мы явно не обновили имя, то оно будет браться из строки _name
			UpdateName();
		}

		public override string Name
		{
			get
			{
				// LLN0 names carry no instance suffix; every other name is prefix + type + number,
				// e.g. "ABC" + "MMXU" + "2" gives "ABCMMXU2".
				return $"{Prefix}{LnType}{(LnType == LogicalNodeType.LLN0 ? "" : InstanceIDString)}";
			}

			// Name is derived entirely from Prefix, LnType and InstanceIDString, so assignments
			// are discarded.
			set
			{
			}
		}

		#region Relay
		public DelegateCommand removeLogicalNodeCommand { get; set; }


		//проверка списка узлов LD на наличие или отсутствие элементов в коллекции
		private bool CanRemoveLogicalNode()
		{
			return _ld.Nodes.Count >= 1;
		}

		//метод привязанный к команде RemoveLogicalNodeCommand
		private void RemoveLogicalNodeCommandFunction()
		{
			// The node is removed first so the renumbering loop counts only the nodes that remain.
			_ld.Nodes.Remove(this);
			_ld.UpdateLnContextMenu();

			// Every remaining sibling is refreshed, because any of them may now have a lower
			// position among nodes of its type.
			foreach (LogicalNode node in _ld.Nodes)
			{
				node.UpdateInstanceID();
			}
		}
		#endregion


		public LogicalNode(LogicalDevice parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
		{
			_ld = parentNode;

			removeLogicalNodeCommand = new DelegateCommand(
				// Declaring the action
				a =>
				{
					RemoveLogicalNodeCommandFunction();
				},
				// Declaring the predicate
				p =>
				{
					return CanRemoveLogicalNode();
				});


			ContextMenuItem menuItem = new ContextMenuItem(Properties.Localization.Remove, removeLogicalNodeCommand);

			ContextMenuItems = new List<ContextMenuItem>();

			ContextMenuItems.Add(menuItem);
		}


		public virtual void AddDO(string name) { }
	}
}
