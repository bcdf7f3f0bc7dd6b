/*
 * Holds one group's frame-type choices for five sources: the adaptive, periodic and background
 * algorithms and the external commands 0x100 and 0x101. Each list of offered types is fetched from
 * EnkmV2Features on every read, with the group and its _viewModel, so the list follows the group's
 * current state. Each choice getter returns the stored choice only while the current list still
 * contains it. Otherwise it falls back to the list's first entry, or to null. After the group
 * changes, Update must be called so bindings re-read the availability flags and the choices in
 * effect.
 */
using System.Collections.Generic;
using System.Linq;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class KadrTypesSettings : NotifyPropertyChanged
    {
        #region Поля

        /// <summary>
        /// The group whose kind decides which frame types apply. The constructor sets it once, and
        /// every availability flag and list property reads it.
        /// </summary>
        private Group _group;

        /// <summary>
        /// Тип кадра адаптивного алгоритма
        /// </summary>
        private KadrTypeDescriptor _adaptiveKadrType;

        /// <summary>
        /// Тип кадра периодического алгоритма
        /// </summary>
        private KadrTypeDescriptor _periodicKadrType;

        /// <summary>
        /// Тип кадра фонового алгоритма
        /// </summary>
        private KadrTypeDescriptor _backgroundKadrType;

        /// <summary>
        /// Тип кадра внешней команды 0x100
        /// </summary>
        private KadrTypeDescriptor _command100KadrType;

        /// <summary>
        /// Тип кадра внешней команды 0x101
        /// </summary>
        private KadrTypeDescriptor _command101KadrType;

        #endregion Поля

        #region Свойства

        /// <summary>
        /// The periodic, background and adaptive selectors share one condition: each is offered
        /// only for an adaptive or a simple group.
        /// </summary>
        public bool PeriodicKadrTypeAvailable => _group.IsAdaptiveGroup || _group.IsSimpleGroup;

        public bool BackgroundKadrTypeAvailable => _group.IsAdaptiveGroup || _group.IsSimpleGroup;

        public bool AdaptiveKadrTypeAvailable => _group.IsAdaptiveGroup || _group.IsSimpleGroup;

        /// <summary>
        /// These two flags are complementary. A third adaptive group gets the 0x101 command
        /// selector and any other group gets the 0x100 one, so exactly one of them is true at any
        /// time.
        /// </summary>
        public bool Command100KadrTypeAvailable => !_group.IsThirdAdaptiveGroup;
        public bool Command101KadrTypeAvailable => _group.IsThirdAdaptiveGroup;
        #region KadrTypess
        /// <summary>
        /// Список доступных типов кадра адаптивного алгоритма
        /// </summary>
        public List<KadrTypeDescriptor> AdaptiveKadrTypes => EnkmV2Features.GetListKadrTypesAdaptive(_group._viewModel, _group);

        /// <summary>
        /// Список доступных типов кадра периодического алгоритма
        /// </summary>
        public List<KadrTypeDescriptor> PeriodicKadrTypes => EnkmV2Features.GetListKadrTypesPeriodic(_group._viewModel, _group);

        /// <summary>
        /// Список доступных типов кадра фонового алгоритма
        /// </summary>
        public List<KadrTypeDescriptor> BackgroundKadrTypes => EnkmV2Features.GetListKadrTypesBackGround(_group._viewModel, _group);

        /// <summary>
        /// Список доступных типов кадра внешней команды 0x100
        /// </summary>
        public List<KadrTypeDescriptor> Command100KadrTypes => EnkmV2Features.GetListKadrTypesCommand100(_group._viewModel, _group);

        /// <summary>
        /// Список доступных типов кадра внешней команды 0x101
        /// </summary>
        public List<KadrTypeDescriptor> Command101KadrTypes => EnkmV2Features.GetListKadrTypesCommand101(_group._viewModel, _group);
        #endregion

        #region KadrTypeDescriptor
        /// <summary>
        /// Тип кадра адаптивного алгоритма
        /// </summary>
        public string AdaptiveKadrTypeDescription => Localization.SporadicAlgorithmFrameType;

        public string AdaptiveKadrTypeToolTip => AdaptiveKadrTypeDescription;

        /// <summary>
        /// Тип кадра адаптивного алгоритма
        /// </summary>
        public KadrTypeDescriptor AdaptiveKadrType
        {
            // The stored choice wins only while the freshly fetched list finds it with IndexOf.
            // Otherwise the first offered type is returned, or null when the list is empty. For
            // example, if a change to the group drops the stored type from the list, this getter
            // reports the list's first entry while the field still holds the old type.
            get
            {
                if ((_adaptiveKadrType != null) && (AdaptiveKadrTypes.IndexOf(_adaptiveKadrType) >= 0))
                {
                    return _adaptiveKadrType;
                }
                return (AdaptiveKadrTypes != null) && (AdaptiveKadrTypes.Count > 0) ? AdaptiveKadrTypes.First() : null;
            }
            // The value is stored without being checked against AdaptiveKadrTypes. An unlisted
            // value is kept, but the getter's fallback hides it.
            set
            {
                _adaptiveKadrType = value;
                OnPropertyChanged("AdaptiveKadrType");
            }
        }

        /// <summary>
        /// Тип кадра периодического алгоритма
        /// </summary>
        public string PeriodicKadrTypeDescription => Localization.PeriodicAlgorithm;

        public string PeriodicKadrTypeToolTip => PeriodicKadrTypeDescription;

        /// <summary>
        /// Тип кадра периодического алгоритма
        /// </summary>
        public KadrTypeDescriptor PeriodicKadrType
        {
            // Uses the same fallback rule as AdaptiveKadrType, applied to PeriodicKadrTypes.
            get
            {
                if ((_periodicKadrType != null) && (PeriodicKadrTypes.IndexOf(_periodicKadrType) >= 0))
                {
                    return _periodicKadrType;
                }
                return (PeriodicKadrTypes != null) && (PeriodicKadrTypes.Count > 0) ? PeriodicKadrTypes.First() : null;
            }
            set
            {
                _periodicKadrType = value;
                OnPropertyChanged("PeriodicKadrType");
            }
        }

        /// <summary>
        /// Тип кадра фонового алгоритма
        /// </summary>
        public string BackgroundKadrTypeDescription => Localization.BackgroundScanFrameType;

        public string BackgroundKadrTypeToolTip => BackgroundKadrTypeDescription;

        /// <summary>
        /// Тип кадра фонового алгоритма
        /// </summary>
        public KadrTypeDescriptor BackgroundKadrType
        {
            // Uses the same fallback rule, applied to BackgroundKadrTypes: a stored type missing
            // from the list gives way to the first entry or null.
            get
            {
                if ((_backgroundKadrType != null) && (BackgroundKadrTypes.IndexOf(_backgroundKadrType) >= 0))
                {
                    return _backgroundKadrType;
                }
                return (BackgroundKadrTypes != null) && (BackgroundKadrTypes.Count > 0) ? BackgroundKadrTypes.First() : null;
            }
            set
            {
                _backgroundKadrType = value;
                OnPropertyChanged("BackgroundKadrType");
            }
        }

        /// <summary>
        /// Тип кадра внешней команды 0x100
        /// </summary>
        public string Command100KadrTypeDescription => Localization.Command100FrameType;

        public string Command100KadrTypeToolTip => Command100KadrTypeDescription;

        /// <summary>
        /// Тип кадра внешней команды 0x100
        /// </summary>
        public KadrTypeDescriptor Command100KadrType
        {
            // Uses the same fallback rule, applied to Command100KadrTypes.
            get
            {
                if ((_command100KadrType != null) && (Command100KadrTypes.IndexOf(_command100KadrType) >= 0))
                {
                    return _command100KadrType;
                }
                return (Command100KadrTypes != null) && (Command100KadrTypes.Count > 0) ? Command100KadrTypes.First() : null;
            }
            set
            {
                _command100KadrType = value;
                OnPropertyChanged("Command100KadrType");
            }
        }
        /// <summary>
        /// Тип кадра внешней команды 0x101
        /// </summary>
        public string Command101KadrTypeDescription => Localization.Command101FrameType;

        public string Command101KadrTypeToolTip => Command101KadrTypeDescription;

        /// <summary>
        /// Тип кадра внешней команды 0x101
        /// </summary>
        public KadrTypeDescriptor Command101KadrType
        {
            // Uses the same fallback rule, applied to Command101KadrTypes.
            get
            {
                if ((_command101KadrType != null) && (Command101KadrTypes.IndexOf(_command101KadrType) >= 0))
                {
                    return _command101KadrType;
                }
                return (Command101KadrTypes != null) && (Command101KadrTypes.Count > 0) ? Command101KadrTypes.First() : null;
            }
            set
            {
                _command101KadrType = value;
                OnPropertyChanged("Command101KadrType");
            }
        }
        #endregion
        #endregion Свойства

        #region Конструкторы

        /// <summary>
        /// No choice is stored yet, so until a setter runs, each choice getter reports the first
        /// entry of its list.
        /// </summary>
        public KadrTypesSettings(Group group)
        {
            _group = group;
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// Nothing in this class watches the group, so the view learns of a group change only
        /// through these calls. The five availability flags are announced first, then the five
        /// choices, so that the fallbacks are re-evaluated.
        /// </summary>
        public void Update()
        {
            OnPropertyChanged("AdaptiveKadrTypeAvailable");
            OnPropertyChanged("PeriodicKadrTypeAvailable");
            OnPropertyChanged("BackgroundKadrTypeAvailable");
            OnPropertyChanged("Command100KadrTypeAvailable");
            OnPropertyChanged("Command101KadrTypeAvailable");

            OnPropertyChanged("AdaptiveKadrType");
            OnPropertyChanged("PeriodicKadrType");
            OnPropertyChanged("BackgroundKadrType");
            OnPropertyChanged("Command100KadrType");
            OnPropertyChanged("Command101KadrType");
        }

        /// <summary>
        /// Reads the source through its getters, so the source's choices in effect, including any
        /// fallback first entries, become stored choices here. If a copied type is missing from
        /// this instance's lists, this instance's getters fall back again.
        /// </summary>
        public void Copy(KadrTypesSettings kadrType)
        {
            AdaptiveKadrType = kadrType.AdaptiveKadrType;
            PeriodicKadrType = kadrType.PeriodicKadrType;
            BackgroundKadrType = kadrType.BackgroundKadrType;
            Command100KadrType = kadrType.Command100KadrType;
            Command101KadrType = kadrType.Command101KadrType;
        }

        #endregion Методы
    }
}
