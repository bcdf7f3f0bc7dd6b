/*
 * Models a device polled over IEC 103 whose TS and TI points are grouped into ASDU lists that the
 * user edits through context-menu commands, with at most 64 ASDUs of each kind. Adding an ASDU,
 * removing one or copying from another device ends in UpdateParameters. UpdateParameters rebuilds
 * the shared Parameters collection in a fixed order: all TS points, then all TI points, then the
 * TU entries it kept, with the poll-state entry last. The constructor must put that poll-state
 * entry into Parameters before the first rebuild, because the rebuild looks it up with First. The
 * FCB and CU flags are stored inverted in the low two bits of Password[0].
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Устройство ИЭС по протоколу МЭК
    /// </summary>
    public class Iec103Device : Device
    {
        /// <summary>
        /// Устройство ИЭС по протоколу МЭК
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Iec103Ied;

        /// <summary>
        /// Протокол ИЭС по IEC103
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.IEC103;

        public override Visibility AsduVisibility => Visibility.Visible;
        
        public override Visibility EnableSynchVisibility => Visibility.Visible;
        
        public override Visibility Iec103SettingsVisibility => Visibility.Visible;

        public override bool IsHasGroups => false;

        public override bool CanSetTuAddress => true;
        
        public override bool TuAddressCommentAvailable => true;

        /// <summary>
        /// Список ТС
        /// </summary>
        public ObservableCollection<Iec103AsduTs> ListAsduTs { get; set; }
        /// <summary>
        /// Коллекция пунктов для контекстного меню ТС
        /// </summary>
        public ObservableCollection<ContextMenuItem> AsduTsContextMenuItems { get; set; }

        /// <summary>
        /// Список ТИ
        /// </summary>
        public ObservableCollection<Iec103AsduTi> ListAsduTi { get; set; }
        /// <summary>
        /// Коллекция пунктов для контекстного меню ТИ
        /// </summary>
        public ObservableCollection<ContextMenuItem> AsduTiContextMenuItems { get; set; }

        public override Visibility NumTuVisibility => Visibility.Visible;

        public override ushort NumTu
        {
            get => _numTU;
            set
            {
                // Values above 2048 are clamped rather than rejected, so setting 3000 stores 2048,
                // and the stored value is what gets passed to UpdateDynamicParameters.
                if (value > 2048)
                {
                    value = 2048;
                }
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged();
                // NumTuString is announced along with NumTu because it changes whenever the count
                // does.
                OnPropertyChanged("NumTuString");
            }
        }

        /// <summary>
        /// Encs3mEXFeatures decides from the shared view model whether the FCB and CU bit settings
        /// are offered; this device does not decide it.
        /// </summary>
        public override bool BitsAvailability => Encs3mEXFeatures.Device_Iec103_Bits_Available(_viewModel);
        
        public bool FcbBit
        {
            // Bit 0 of Password[0] holds the flag inverted, so a cleared bit reads as true. For
            // example, Password[0] = 0x02 gives FcbBit true and CuBit false.
            get => !Convert.ToBoolean(Password[0] & (1 << 0));
            set
            {
                // True clears bit 0 and false sets it. Every other bit of Password[0], including
                // the CU bit, keeps its value.
                Password[0] = (byte)(value ? (Password[0] & ~(1 << 0)) : (Password[0] | (1 << 0)));
                OnPropertyChanged();
            }
        }

        public bool CuBit
        {
            // Same inverted encoding as FcbBit, on bit 1 of Password[0].
            get => !Convert.ToBoolean(Password[0] & (1 << 1));
            set
            {
                Password[0] = (byte)(value ? (Password[0] & ~(1 << 1)) : (Password[0] | (1 << 1)));
                OnPropertyChanged();
            }
        }

        public Iec103Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            ListAsduTs = new ObservableCollection<Iec103AsduTs>();
            ListAsduTi = new ObservableCollection<Iec103AsduTi>();
            
            // Both setters clear their bits, so after these two lines bits 0 and 1 of Password[0]
            // are zero and the remaining bits keep their previous values.
            FcbBit = true;  // По умолчанию 1
            CuBit = true;  // По умолчанию 1

            // The commands are created before the context menu items below, which take them as
            // arguments. Each execution of the add command builds a new ASDU for this device and
            // the view model.
            AddAsduTsCommand = new DelegateCommand(a => AddAsduTsFunction(new Iec103AsduTs(this, viewModel)), p => CanAddAsduTs());
            RemoveAsduTsCommand = new DelegateCommand(a => RemoveAsduTsFunction(), p => CanRemoveAsduTsDevices());

            AsduTsContextMenuItems = new ObservableCollection<ContextMenuItem>();
            AsduTsContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAsduTsCommand));
            AsduTsContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAsduTsCommand));
            
            AddAsduTiCommand = new DelegateCommand(a => AddAsduTiFunction(new Iec103AsduTi(this, viewModel)), p => CanAddAsduTi());
            RemoveAsduTiCommand = new DelegateCommand(a => RemoveAsduTiFunction(), p => CanRemoveAsduTiDevices());

            AsduTiContextMenuItems = new ObservableCollection<ContextMenuItem>();
            AsduTiContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAsduTiCommand));
            AsduTiContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAsduTiCommand));

            // По умолчанию есть параметр состояния опроса
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };
            // UpdateParameters needs the poll-state entry to be in Parameters already, since it
            // fetches it with First, which throws on an empty match. Init then runs once more
            // after the rebuild.
            UpdateParameters();
            Init();
        }

        #region Команда добавления ТС в список

        /// <summary>
        /// Обновление состояния пунктов контекстного меню ТС
        /// </summary>
        public void UpdateAsduTsContextMenu()
        {
            // Raising CanExecuteChanged makes the UI re-check the add and remove predicates, so
            // the menu items switch state as the count reaches 0 or 64.
            AddAsduTsCommand.RaiseCanExecuteChanged();
            RemoveAsduTsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Команда добавления ТС
        /// </summary>
        public DelegateCommand AddAsduTsCommand { get; set; }

        /// <summary>
        /// Возможность добавления ТС в список
        /// </summary>
        /// <returns></returns>
        private bool CanAddAsduTs() => ListAsduTs.Count < 64;

        /// <summary>
        /// Команда добавления ТС
        /// </summary>
        private void AddAsduTsFunction(Iec103AsduTs iec103AsduTs)
        {
            // Parameters is rebuilt before the menu refresh so that the new ASDU's TS points are
            // named and listed. With 63 ASDUs present, this add brings the count to 64 and the
            // refresh disables Add.
            ListAsduTs.Add(iec103AsduTs);
            UpdateParameters();
            UpdateAsduTsContextMenu();
        }

        #endregion
        
        #region Команда добавления ТИ в список

        /// <summary>
        /// Обновление состояния пунктов контекстного меню ТИ
        /// </summary>
        public void UpdateAsduTiContextMenu()
        {
            AddAsduTiCommand.RaiseCanExecuteChanged();
            RemoveAsduTiCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Команда добавления ТИ
        /// </summary>
        public DelegateCommand AddAsduTiCommand { get; set; }

        /// <summary>
        /// Возможность добавления ТИ в список
        /// </summary>
        /// <returns></returns>
        private bool CanAddAsduTi() => ListAsduTi.Count < 64;

        /// <summary>
        /// Команда добавления ТИ
        /// </summary>
        private void AddAsduTiFunction(Iec103AsduTi iec103AsduTi)
        {
            // Same order as the TS add: rebuild Parameters, then refresh the TI menu state against
            // the 64 limit.
            ListAsduTi.Add(iec103AsduTi);
            UpdateParameters();
            UpdateAsduTiContextMenu();
        }

        #endregion
        
        #region Команда удаления ТС из списка

        /// <summary>
        /// Команда удаления ТС
        /// </summary>
        public DelegateCommand RemoveAsduTsCommand { get; set; }

        /// <summary>
        /// Возможность удаления ТС из списка
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveAsduTsDevices() => ListAsduTs.Count >= 1;
        /// <summary>
        /// Выбор целей
        /// </summary>
        /// <param name="listAsduTs"></param>
        /// <returns></returns>
        private List<Iec103AsduTs> SortSelectListAsduTs(List<Iec103AsduTs> listAsduTs) => ListAsduTs.Where(d => listAsduTs.Contains(d)).ToList();
        
        /// <summary>
        /// Holds the ASDUs chosen for the latest TS removal. It is reassigned on every call.
        /// </summary>
        private List<Iec103AsduTs> _removeListAsduTs;
        
        /// <summary>
        /// Команда удаления ТС
        /// </summary>
        private void RemoveAsduTsFunction()
        {
            // Only a sender that is an IList is handled; anything else ends the call with no
            // change. Cast throws if a selected item is not an Iec103AsduTs.
            if (!(RemoveAsduTsCommand.sender is System.Collections.IList listAsduTs))
            {
                return;
            }
            _removeListAsduTs = null;
            // The selection is filtered into a new list in ListAsduTs order, and selected items
            // that are not in ListAsduTs are dropped. The loop below therefore iterates a list
            // that its own removals do not touch.
            _removeListAsduTs = SortSelectListAsduTs(listAsduTs.Cast<Iec103AsduTs>().ToList());
            foreach (var asduTs in _removeListAsduTs)
            {
                ListAsduTs.Remove(asduTs);
            }
            // A single rebuild after all removals renumbers the remaining ASDUs from 1. For
            // example, removing ASDU 2 of 3 renames the former ASDU 3 to number 2.
            UpdateParameters();
            UpdateAsduTsContextMenu();
        }

        #endregion
        
        #region Команда удаления ТИ из списка

        /// <summary>
        /// Команда удаления ТИ
        /// </summary>
        public DelegateCommand RemoveAsduTiCommand { get; set; }

        /// <summary>
        /// Возможность удаления ТИ из списка
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveAsduTiDevices() => ListAsduTi.Count >= 1;
        /// <summary>
        /// Выбор целей
        /// </summary>
        /// <param name="listAsduTi"></param>
        /// <returns></returns>
        private List<Iec103AsduTi> SortSelectListAsduTi(List<Iec103AsduTi> listAsduTi) => ListAsduTi.Where(d => listAsduTi.Contains(d)).ToList();
        
        private List<Iec103AsduTi> _removeListAsduTi;
        
        /// <summary>
        /// Команда удаления ТИ
        /// </summary>
        private void RemoveAsduTiFunction()
        {
            // Same flow as the TS removal: only an IList sender is handled, the selection is
            // filtered into a separate list in ListAsduTi order, the items are removed, and
            // Parameters is rebuilt once.
            if (!(RemoveAsduTiCommand.sender is System.Collections.IList listAsduTi))
            {
                return;
            }
            _removeListAsduTi = null;
            _removeListAsduTi = SortSelectListAsduTi(listAsduTi.Cast<Iec103AsduTi>().ToList());
            foreach (var asduTi in _removeListAsduTi)
            {
                ListAsduTi.Remove(asduTi);
            }
            UpdateParameters();
            UpdateAsduTiContextMenu();
        }

        #endregion
        
        public override void UpdateVersion()
        {
            // Raises change notifications so that bindings re-read these two visibility
            // properties.
            OnPropertyChanged(nameof(DisableTsOprosaCommentVisibility));
            OnPropertyChanged(nameof(NumTuVisibility));
        }

        /// <summary>
        /// Копирование параметров, относящихся для ИЭС
        /// </summary>
        /// <param name="device"></param>
        public override void CopyNumParameters(Device device)
        {
            // Throws InvalidCastException if the source is not an Iec103Device. Copies are
            // appended to the current lists, which are not cleared first.
            var iec103Device = (Iec103Device) device;
            
            foreach (var itemAsduTs in iec103Device.ListAsduTs)
            {
                // Each copy is constructed for this device and then filled from the source ASDU
                // through Copy.
                var asduTsCopy = new Iec103AsduTs(this, _viewModel);
                asduTsCopy.Copy(itemAsduTs);
                ListAsduTs.Add(asduTsCopy);
            }

            foreach (var itemAsduTi in iec103Device.ListAsduTi)
            {
                var asduTiCopy = new Iec103AsduTi(this, _viewModel);
                asduTiCopy.Copy(itemAsduTi);
                ListAsduTi.Add(asduTiCopy);
                // The no-update variant is used for each TI copy, so all the copies are collected
                // by the single UpdateParameters call at the end.
                asduTiCopy.UpdateDynamicParametersWithoutUpdate(asduTiCopy.ListTi, asduTiCopy.NumTi, ParameterTypeEnum.Ti);
            }

            // SetNumTuWithoutUpdate bypasses the NumTu setter, so neither the 2048 clamp nor the
            // UpdateDynamicParameters call applies here.
            SetNumTuWithoutUpdate(device.NumTu);
            UpdateParameters();           
        }

        public override void CopySpecific(Device device)
        {
            var iec103Device = (Iec103Device) device;
        }

        /// <summary>
        /// Обновление параметров устройства
        /// </summary>
        public override void UpdateParameters()
        {
            // Both lookups run before Clear, which is how the poll-state entry and the TU entries
            // survive the rebuild.
            var tsOprosaParameter = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).First();
            var tuParameters = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            // Общий список параметров
            Parameters.Clear();
            foreach (var asdu in ListAsduTs)
            {
                // Names are regenerated on every rebuild from 1-based positions. The second ASDU
                // becomes "Asdu <Ts> 2" and its third point becomes "<Ts>3 (Asdu <Ts> 2)", where
                // <Ts> is the localized label.
                asdu.Name = $"Asdu {Localization.Ts} {ListAsduTs.IndexOf(asdu) + 1}";
                foreach (var ts in asdu.ListTs)
                {
                    ts.Name = $"{Localization.Ts}{asdu.ListTs.IndexOf(ts) + 1} ({asdu.Name})";
                    Parameters.Add(ts);
                }
            }
            
            // TI points follow all TS points and are named by the same pattern with the TI label.
            foreach (var asdu in ListAsduTi)
            {
                asdu.Name = $"Asdu {Localization.Ti} {ListAsduTi.IndexOf(asdu) + 1}";
                foreach (var ti in asdu.ListTi)
                {
                    ti.Name = $"{Localization.Ti}{asdu.ListTi.IndexOf(ti) + 1} ({asdu.Name})";
                    Parameters.Add(ti);
                }
            }
            
            // Добавляем все Ту
            foreach (var tuParameter in tuParameters)
            {
                // TU entries are re-added unchanged and in their previous order, after every TI
                // point.
                Parameters.Add(tuParameter);
            }
            
            // Добавляем в конец
            Parameters.Add(tsOprosaParameter);
            // Обновляем параметры для задач
            Init();
            // TiVisibility is announced because the TI content of Parameters may have changed.
            OnPropertyChanged(nameof(TiVisibility));
        }
    }
}
