/*
 * Holds one GOOSE subscriber mapping for a WPF view: a name plus five parameter slots (structure,
 * value, second value, quality, time), each with a byte index and a display name. An index of 0xFF
 * marks a slot as absent. The constructor starts every slot there, and each index setter raises
 * change notifications for the index and its derived flags. Unset name getters fall back to a path
 * built from StructureParameterName, a "$" and a suffix, so the other four names follow the
 * structure name until set explicitly. Subclasses can override UpdateType and the two default
 * suffix properties.
 */
using EnsCommon;
using Bradalia.Common.Iec61850;
using Bradalia.Common.Iec61850.Cid;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
	public class GooseSubscriberParameterMapping: NotifyPropertyChanged
	{
		private string _name;
		private string _structureParameterName;
		private byte _structureParameterIndex;
		private string _valParameterName;
		private byte _valParameterIndex;
		private string _val2ParameterName;
		private byte _val2ParameterIndex;
		public string _qParameterName;
		private byte _qParameterIndex;
		public string _tParameterName;
		private byte _tParameterIndex;

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name =value;
				// UpdateType runs after every Name assignment; the base does nothing, so derived
				// types hook name-dependent setup here.
				UpdateType();
			}
		}

		protected virtual void UpdateType()
		{
		}

		public Enip2MCidGooseDataUnit DataUnit
		{
			get;
			set;
		}

		public bool StructureParameterAvailable
		{
			get
			{
				// 0xFF is the "not present" marker shared by all five slots; any other index,
				// including 0, counts as available.
				return (_structureParameterIndex!= 0xFF);
			}
		}
		public string StructureParameterName
		{
			get
			{
				return string.IsNullOrEmpty(_structureParameterName)? string.Format("Stucture"): _structureParameterName;
			}
			set
			{
				_structureParameterName =value;
			}
		}
		public byte StructureParameterIndex
		{
			get{
				return _structureParameterIndex;
			}
			set{
				_structureParameterIndex = value;
				OnPropertyChanged("StructureParameterIndex");
				OnPropertyChanged("StructureParameterAvailable");
			}
		}

		public bool ValParameterAvailable
		{
			get
			{
				return (_valParameterIndex != 0xFF);
			}
		}

		protected virtual string defaultValParameterName
		{
			get
			{
				return "stVal";
			}
		}
		public string ValParameterName
		{
			get{
				// Example: with no names set and a structure name of "Pos", this returns
				// "Pos$stVal". An explicit non-empty name replaces the composed one, and setting
				// it to null or empty restores the fallback.
				return string.IsNullOrEmpty(_valParameterName)? string.Format("{0}${1}",StructureParameterName,defaultValParameterName) : _valParameterName;
			}
			set{
				_valParameterName =value;
			}
		}
		public byte ValParameterIndex
		{
			get{
				return _valParameterIndex;
			}
			set{
				_valParameterIndex = value;
				OnPropertyChanged("ValParameterIndex");
				OnPropertyChanged("ValParameterAvailable");
			}
		}

		/// <summary>
		/// Lets a WPF binding hide the second value row when its index is 0xFF.
		/// Val2ParameterIndex's setter raises a notification for this so the view refreshes.
		/// </summary>
		public Visibility Val2ParameterVisibility
		{
			get
			{
				return Val2ParameterAvailable? Visibility.Visible: Visibility.Collapsed;
			}
		}
		public bool Val2ParameterAvailable
		{
			get
			{
				return (_val2ParameterIndex != 0xFF);
			}
		}
		/// <summary>
		/// Subclasses override this to change only the suffix of the composed second value name.
		/// </summary>
		protected virtual string defaultVal2ParameterName
		{
			get
			{
				return "f";
			}
		}
		public string Val2ParameterName
		{
			get{
				return string.IsNullOrEmpty(_val2ParameterName)? string.Format("{0}${1}",StructureParameterName,defaultVal2ParameterName) : _val2ParameterName;
			}
			set{
				_val2ParameterName =value;
			}
		}
		public byte Val2ParameterIndex
		{
			get{
				return _val2ParameterIndex;
			}
			set{
				_val2ParameterIndex = value;
				OnPropertyChanged("Val2ParameterIndex");
				OnPropertyChanged("Val2ParameterAvailable");
				OnPropertyChanged("Val2ParameterVisibility");
			}
		}

		public bool QParameterAvailable
		{
			get
			{
				return (_qParameterIndex != 0xFF);
			}
		}
		public string QParameterName
		{
			get{
				return string.IsNullOrEmpty(_qParameterName)? string.Format("{0}$q",StructureParameterName) : _qParameterName;
			}
			set{
				_qParameterName =value;
			}
		}
		public byte QParameterIndex
		{
			get{
				return _qParameterIndex;
			}
			set{
				_qParameterIndex = value;
				OnPropertyChanged("QParameterIndex");
				OnPropertyChanged("QParameterAvailable");
			}
		}

		public bool TParameterAvailable
		{
			get
			{
				return (_tParameterIndex != 0xFF);
			}
		}
		public string TParameterName
		{
			get{
				return string.IsNullOrEmpty(_tParameterName)? string.Format("{0}$t",StructureParameterName) : _tParameterName;
			}
			set{
				_tParameterName =value;
			}
		}
		public byte TParameterIndex
		{
			get{
				return _tParameterIndex;
			}
			set{
				_tParameterIndex = value;
				OnPropertyChanged("TParameterIndex");
				OnPropertyChanged("TParameterAvailable");
			}
		}

		/// <summary>
		/// Going through the setters rather than the fields means each slot starts unavailable and
		/// its notifications are raised at construction.
		/// </summary>
		public GooseSubscriberParameterMapping()
		{
			StructureParameterIndex = 0xFF;
			ValParameterIndex = 0xFF;
			Val2ParameterIndex = 0xFF;
			QParameterIndex = 0xFF;
			TParameterIndex = 0xFF;
		}
	}
}
