/*
 * Holds one IEC 104 channel's parameters k and w and its timers T1 to T3, each as a stored number
 * plus a text form for editing. The numeric setters notify both forms, and the text setters parse
 * through InputValueValidator with the current value.
 */
using EnsCommon;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enmu.ViewModel
{
	public class Iec104Settings : NotifyPropertyChanged
	{
		// Описание
		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				OnPropertyChanged( "Name" );
			}
		}

		// Параметры
		private byte _k;
		public byte K
		{
			get
			{
				return _k;
			}
			set
			{
				// k never drops below 1: writing 0 stores 1, while values from 1 to 255 are kept
				// as given.
				_k = ( value >= 1) ? value : (byte)1;
				OnPropertyChanged( "K" );
				OnPropertyChanged( "KString" );
			}
		}
		public string KString
		{
			get
			{
				return K.ToString();
			}
			set
			{
				// Parsed text goes through the K setter, so it is clamped to at least 1 as well.
				K = InputValueValidator.ConvertToByteValid( value, K );
				OnPropertyChanged( "KString" );
			}
		}
		public string KDescription => "k";
		public string KToolTip => Properties.Localization.Iec104KParameter;

		private byte _w;
		public byte W
		{
			get
			{
				return _w;
			}
			set
			{
				// Same lower bound as k: 0 becomes 1.
				_w = (value >= 1) ? value : (byte)1;
				OnPropertyChanged( "W" );
				OnPropertyChanged( "WString" );
			}
		}
		public string WString
		{
			get
			{
				return W.ToString();
			}
			set
			{
				W = InputValueValidator.ConvertToByteValid( value, W );
				OnPropertyChanged( "WString" );
			}
		}
		public string WDescription => "w";
		public string WToolTip => Properties.Localization.Iec104WParameter;

		private ushort _t1;
		public ushort T1
		{
			get
			{
				return _t1;
			}
			set
			{
				// Unlike k and w, the timers accept any 16-bit value, including 0.
				_t1 = value;
				OnPropertyChanged( "T1" );
				OnPropertyChanged( "T1String" );
			}
		}
		public string T1String
		{
			get
			{
				return T1.ToString();
			}
			set
			{
				// Timer text is converted to a 16-bit value, with the current T1 passed along.
				T1 = InputValueValidator.ConvertToUint16Valid( value, T1 );
				OnPropertyChanged( "T1String" );
			}
		}
		public string T1Description => Properties.Localization.Iec104T1WithUnit;
		public string T1ToolTip => Properties.Localization.Iec104T1Parameter;

		private ushort _t2;
		public ushort T2
		{
			get
			{
				return _t2;
			}
			set
			{
				_t2 = value;
				OnPropertyChanged( "T2" );
				OnPropertyChanged( "T2String" );
			}
		}
		public string T2String
		{
			get
			{
				return T2.ToString();
			}
			set
			{
				T2 = InputValueValidator.ConvertToUint16Valid( value, T2 );
				OnPropertyChanged( "T2String" );
			}
		}
		public string T2Description => Properties.Localization.Iec104T2WithUnit;
		public string T2ToolTip => Properties.Localization.Iec104T2Parameter;

		private ushort _t3;
		public ushort T3
		{
			get
			{
				return _t3;
			}
			set
			{
				_t3 = value;
				OnPropertyChanged( "T3" );
				OnPropertyChanged( "T3String" );
			}
		}
		public string T3String
		{
			get
			{
				return T3.ToString();
			}
			set
			{
				T3 = InputValueValidator.ConvertToUint16Valid( value, T3 );
				OnPropertyChanged( "T3String" );
			}
		}
		public string T3Description => Properties.Localization.Iec104T3WithUnit;
		public string T3ToolTip => Properties.Localization.Iec104T3Parameter;

		/// <summary>
		/// Called for each entry of the device's IEC 104 list during the version refresh; its body
		/// is empty.
		/// </summary>
		public void UpdateVersion()
		{
		}

		public Iec104Settings()
		{
		}
	}
}
