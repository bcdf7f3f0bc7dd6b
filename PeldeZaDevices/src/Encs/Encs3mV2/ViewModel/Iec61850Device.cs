/*
 * Describes an IEC 61850 polling device for the view model. It fixes the device type and protocol,
 * shows the TCP, client and count fields, and keeps the parameter list in step with the TS, TI and
 * TU counts. Each count setter stores the value, rebuilds that type's dynamic parameters from the
 * stored count, then raises change notifications. The constructor builds one polling-state
 * parameter, the client settings and the SCL import command before Init runs. CopySpecific later
 * copies client and TS/TI parameter settings pairwise from another device of the same class.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// МЭК 61850
    /// </summary>
    public class Iec61850Device : Device
    {
        /// <summary>
        /// A new wizard replaces this on each import, so only the latest one is kept.
        /// </summary>
        private Iec61850MmsReportWizard _subscriberWizard;

        /// <summary>
        /// Тип устройства
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Iec61850;

        /// <summary>
        /// Протокол опроса
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.IEC61850;

        /// <summary>
        /// Доступность TCP-интерфейса
        /// </summary>
        public override bool IsTcpAvailable => true;
        /// <summary>
        /// Видимость МЭК 61850 клиента
        /// </summary>
        public override Visibility Iec61850ClientVisibility => Visibility.Visible;
        /// <summary>
        /// Видимость тайм-аута после приёма
        /// </summary>
        public override Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        /// <summary>
        /// Видимость ip-адреса
        /// </summary>
        public override Visibility IpVisibility => Encs3mV2Features.DeviceIpVisibility(_viewModel, this);
        /// <summary>
        /// Видимость count дискретных сообщений телесигнализации
        /// </summary>
        public override Visibility NumTsVisibility => Visibility.Visible;
        /// <summary>
        /// Видимость count аналоговых сообщений телеизмерений
        /// </summary>
        public override Visibility NumTiVisibility => Visibility.Visible;
        /// <summary>
        /// Видимость count телеуправления
        /// </summary>
        public override Visibility NumTuVisibility => Visibility.Visible;

        public override bool IsHasAddress => false;

        public override bool IsHasGroups => true;

        public override bool IsNumericDevice => true;

        public override ushort NumTs
        {
            get { return _numTC; }
            set
            {
                SetNumTsWithoutUpdate(value);
                // Passes the stored count rather than value, so the parameter list follows
                // whatever the setter kept.
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged(nameof(NumTs));
                // The text form depends on the same count, so it is notified as well.
                OnPropertyChanged(nameof(NumTsString));
            }
        }

        public override ushort NumTi
        {
            get { return _numTI; }
            set
            {
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged(nameof(NumTi));
                OnPropertyChanged(nameof(NumTiString));
                // TiVisibility is notified here as well, so bindings to it are reread after a TI
                // count change.
                OnPropertyChanged(nameof(TiVisibility));
            }
        }

        public override ushort NumTu
        {
            get { return _numTU; }
            set
            {
                // Counts above 2048 are clamped, so setting 3000 stores 2048 and the TU list is
                // updated for 2048.
                if (value > 2048)
                {
                    value = 2048;
                }

                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }

        /// <summary>
        /// Дискретные сообщения ТС
        /// </summary>
        public List<ParameterAddress> ParametersDI => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
        /// <summary>
        /// Аналоговые сообщения ТИ
        /// </summary>
        public List<ParameterAddress> ParametersAI => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
        /// <summary>
        /// Дискретные сообщения ТУ
        /// </summary>
        public List<ParameterAddress> ParametersDO => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();

        public virtual ClientClass Client { get; set; }

        /// <summary>
        /// Команда для визарда импорта
        /// </summary>
        public DelegateCommand ImportScl { get; set; }

        public Iec61850Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // The list starts with just the polling-state entry, and TS, TI and TU entries are
            // added later through UpdateDynamicParameters.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };
            Client = new ClientClass(viewModel);
            // The command parameter is ignored, and each execution opens a fresh import wizard.
            ImportScl = new DelegateCommand(p =>
            {
                ImportSclFile();
            });

            // Keep-alive is on by default with an interval of 60.
            TcpKeepAlive = true;
            TcpKeepAliveInterval = 60;

            // Init runs last, after Parameters, Client and the keep-alive settings are in place.
            Init();
        }

        private void ImportSclFile()
        {
            _subscriberWizard = new Iec61850MmsReportWizard(_viewModel, this);
            // ShowDialog is modal, so the import command returns only after the wizard closes.
            _subscriberWizard.ShowDialog();
        }

        public override void UpdateVersion()
        {
            // For this device a version change only refreshes the port.
            UpdatePort();
        }

        public override void CopyNumParameters(Device device)
        {
            // Uses the WithoutUpdate setters, so counts are copied without the
            // UpdateDynamicParameters call and change notifications that the public setters add.
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
        }

        /// <summary>
        /// Копирует из устройства специфичные параметры
        /// </summary>
        /// <param name="device"></param>
        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException when the source is not an Iec61850Device.
            var dev = (Iec61850Device)device;
            Client.Copy(dev.Client);
            // TS and TI parameters are matched by position, and each must be an
            // Iec61850ParameterAddress or the cast throws. The source needs at least as many
            // parameters of each type as this device, or indexing throws.
            var parametersDI = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (Iec61850ParameterAddress)x).ToList();
            var devparametersDI = device.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (Iec61850ParameterAddress)x).ToList();
            for (int i = 0; i < parametersDI.Count; i++)
            {
                parametersDI[i].Copy(devparametersDI[i]);
            }

            var parametersAI = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (Iec61850ParameterAddress)x).ToList();
            var devparametersAI = device.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (Iec61850ParameterAddress)x).ToList();
            for (int i = 0; i < parametersAI.Count; i++)
            {
                parametersAI[i].Copy(devparametersAI[i]);
            }
        }
    }
}
