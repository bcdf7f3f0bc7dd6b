using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// One set of the sporadic (adaptive) algorithm of a group: absolute and relative deltas and
    /// the limit bounds. Values are kept as float and read back in the width the model stores.
    /// </summary>
    public class GroupAlgoritmAdaptiveSettings : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private bool _enableAbsolutAlgoritm;
        public bool EnableAbsolutAlgoritm
        {
            get { return _enableAbsolutAlgoritm; }
            set
            {
                _enableAbsolutAlgoritm = value;
                OnPropertyChanged(nameof(EnableAbsolutAlgoritm));
            }
        }

        private bool _enableRelativeAlgoritm;
        public bool EnableRelativeAlgoritm
        {
            get { return _enableRelativeAlgoritm; }
            set
            {
                _enableRelativeAlgoritm = value;
                OnPropertyChanged(nameof(EnableRelativeAlgoritm));
            }
        }

        private bool _enableLimitAlgoritm;
        public bool EnableLimitAlgoritm
        {
            get { return _enableLimitAlgoritm; }
            set
            {
                _enableLimitAlgoritm = value;
                OnPropertyChanged(nameof(EnableLimitAlgoritm));
            }
        }

        private float _deltaAbsolut;
        public float DeltaAbsolut
        {
            get { return _deltaAbsolut; }
            set
            {
                _deltaAbsolut = value;
                OnPropertyChanged(nameof(DeltaAbsolut));
                OnPropertyChanged(nameof(DeltaAbsolutString));
            }
        }

        private uint _deltaRelative;
        public uint DeltaRelative
        {
            get { return _deltaRelative; }
            set
            {
                _deltaRelative = value;
                OnPropertyChanged(nameof(DeltaRelative));
                OnPropertyChanged(nameof(DeltaRelativeString));
            }
        }

        private float _upperBound;
        public float UpperBound
        {
            get { return _upperBound; }
            set
            {
                _upperBound = value;
                OnPropertyChanged(nameof(UpperBound));
                OnPropertyChanged(nameof(UpperBoundString));
            }
        }

        private float _lowerBound;
        public float LowerBound
        {
            get { return _lowerBound; }
            set
            {
                _lowerBound = value;
                OnPropertyChanged(nameof(LowerBound));
                OnPropertyChanged(nameof(LowerBoundString));
            }
        }

        public ushort DeltaAbsolutUshort { get { return (ushort)DeltaAbsolut; } }
        public uint DeltaAbsolutUint { get { return (uint)DeltaAbsolut; } }
        public ushort UpperBoundUshort { get { return (ushort)UpperBound; } }
        public uint UpperBoundUint { get { return (uint)UpperBound; } }
        public ushort LowerBoundUshort { get { return (ushort)LowerBound; } }
        public uint LowerBoundUint { get { return (uint)LowerBound; } }

        public string DeltaAbsolutString { get { return ToText(DeltaAbsolut); } set { DeltaAbsolut = FromText(value, DeltaAbsolut); } }
        public string DeltaRelativeString { get { return DeltaRelative.ToString(); } set { DeltaRelative = InputValueValidator.ConvertToUint32Valid(value, DeltaRelative); } }
        public string UpperBoundString { get { return ToText(UpperBound); } set { UpperBound = FromText(value, UpperBound); } }
        public string LowerBoundString { get { return ToText(LowerBound); } set { LowerBound = FromText(value, LowerBound); } }

        private static string ToText(float value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static float FromText(string text, float old)
        {
            float value;
            return float.TryParse(text?.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : old;
        }

        public void Copy(GroupAlgoritmAdaptiveSettings settings)
        {
            Name = settings.Name;
            EnableAbsolutAlgoritm = settings.EnableAbsolutAlgoritm;
            EnableRelativeAlgoritm = settings.EnableRelativeAlgoritm;
            EnableLimitAlgoritm = settings.EnableLimitAlgoritm;
            DeltaAbsolut = settings.DeltaAbsolut;
            DeltaRelative = settings.DeltaRelative;
            UpperBound = settings.UpperBound;
            LowerBound = settings.LowerBound;
        }
    }

    /// <summary>
    /// One set of the periodic algorithm of a group: the transmission period.
    /// </summary>
    public class GroupAlgoritmPeriodicSettings : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private ushort _timeTransmit;
        public ushort TimeTransmit
        {
            get { return _timeTransmit; }
            set
            {
                _timeTransmit = value;
                OnPropertyChanged(nameof(TimeTransmit));
                OnPropertyChanged(nameof(TimeTransmitString));
            }
        }

        public string TimeTransmitString
        {
            get { return TimeTransmit.ToString(); }
            set { TimeTransmit = InputValueValidator.ConvertToUint16Valid(value, TimeTransmit); }
        }

        public void Copy(GroupAlgoritmPeriodicSettings settings)
        {
            Name = settings.Name;
            TimeTransmit = settings.TimeTransmit;
        }
    }

    /// <summary>
    /// The choice a group makes for one channel: which set (Index; 0 = off) of an algorithm or of
    /// the frame types the channel uses.
    /// </summary>
    public class GroupChannelSet : NotifyPropertyChanged
    {
        public GroupChannelSet(Channel channel)
        {
            Channel = channel;
        }

        public Channel Channel { get; set; }

        private byte _index;
        public byte Index
        {
            get { return _index; }
            set
            {
                _index = value;
                OnPropertyChanged(nameof(Index));
            }
        }

    }

    /// <summary>
    /// An algorithm of the groups' algorithm selector.
    /// </summary>
    public class EncsGroupsAlgoritm
    {
        public EncsGroupsAlgoritm(string name, GroupsTypeAlgoritmsEnum type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; set; }

        public GroupsTypeAlgoritmsEnum Type { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
