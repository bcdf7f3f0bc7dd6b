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
    /// The frame (ASDU) types one TI set of a group uses for each transmission cause.
    /// </summary>
    public class GroupChannelKadrType : NotifyPropertyChanged
    {
        private readonly Group _group;

        public GroupChannelKadrType(Group group)
        {
            _group = group;
        }

        private KadrTypeDescriptor _periodicKadrType;
        public KadrTypeDescriptor PeriodicKadrType
        {
            get { return _periodicKadrType; }
            set
            {
                _periodicKadrType = value;
                OnPropertyChanged(nameof(PeriodicKadrType));
            }
        }

        private KadrTypeDescriptor _backgroundKadrType;
        public KadrTypeDescriptor BackgroundKadrType
        {
            get { return _backgroundKadrType; }
            set
            {
                _backgroundKadrType = value;
                OnPropertyChanged(nameof(BackgroundKadrType));
            }
        }

        private KadrTypeDescriptor _adaptiveKadrType;
        public KadrTypeDescriptor AdaptiveKadrType
        {
            get { return _adaptiveKadrType; }
            set
            {
                _adaptiveKadrType = value;
                OnPropertyChanged(nameof(AdaptiveKadrType));
            }
        }

        private KadrTypeDescriptor _command100KadrType;
        public KadrTypeDescriptor Command100KadrType
        {
            get { return _command100KadrType; }
            set
            {
                _command100KadrType = value;
                OnPropertyChanged(nameof(Command100KadrType));
            }
        }

        private KadrTypeDescriptor _command101KadrType;
        public KadrTypeDescriptor Command101KadrType
        {
            get { return _command101KadrType; }
            set
            {
                _command101KadrType = value;
                OnPropertyChanged(nameof(Command101KadrType));
            }
        }

        public void Copy(GroupChannelKadrType kadrType)
        {
            PeriodicKadrType = kadrType.PeriodicKadrType;
            BackgroundKadrType = kadrType.BackgroundKadrType;
            AdaptiveKadrType = kadrType.AdaptiveKadrType;
            Command100KadrType = kadrType.Command100KadrType;
            Command101KadrType = kadrType.Command101KadrType;
        }
    }
}
