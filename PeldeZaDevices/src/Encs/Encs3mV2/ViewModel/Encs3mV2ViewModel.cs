/*
 * Exposes an Encs3mV2 device's settings to the views and converts them into models, binary, JSON,
 * reports and check messages. The constructor creates each settings section; most of them get this
 * object as their owner. GetModel, GetBytes, GetReport, CheckViewModel and CheckModel each build a
 * driver from deviceInfo and check whether the device ID is a V3 ID. They then take the parser,
 * serializer, report or checker from Encs3mV3Driver or from Encs3mV2Driver. GetModel parses this
 * view model and attaches the model of the optional EncsGT child. GetBytes and GetJsonStream
 * serialize that model. The child is held in encsGTViewModel and shown in Nodes, the CreateNodes_
 * methods build the tree panels, and UpdateDeviceVersion passes version changes down to the
 * sections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows;
using System.Windows.Media.Animation;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.HexFormat;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mV2.View;
using System.Security;
using static PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Encs3mV2Features;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Encs3mV2ViewModel : DeviceViewModel
    {
        #region IEncs3mModel

        /// <summary>
        /// Наименование устройства для отображения в дереве устройства.
        /// </summary>
        public override string DeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// Строка вида "IP-адрес  :  Com покдлючения / серийный номер".
        /// </summary>
        public override string DeviceDescriptionString
        {
            get
            {
                // Returns null while Common is null.
                return Common?.Info;
            }
        }

        #endregion

        #region IEncsDevices

        /// <summary>
        /// Возвращает версию настроек устройства из журнала.
        /// </summary>
        /// <returns> Версия настроек устролйства, перечисление Encs3mV2Version. </returns>
        public Encs3mV2Version SettingsVersion
        {
            get
            {
                // The null-conditional chain gives null when deviceInformation or settingsVersion
                // is null.
                uint? versionProshivki = deviceInformation?.settingsVersion?.ver_proshivka;

                // A number that matches no Encs3mV2Version member is still returned, as that raw
                // number.
                return (Encs3mV2Version)(int)versionProshivki.Value;
            }
        }

        public EncsGTViewModel encsGTViewModel
        {
            get
            {
                return _encsGTViewModel;
            }
            set
            {
                // The setter only stores the child. AddModuleGTWithoutSelect is what adds the
                // child to Nodes or replaces it there.
                _encsGTViewModel = value;

                OnPropertyChanged(nameof(encsGTViewModel));
                // Nodes is raised as well so that tree bindings that show the GT module as a child
                // read the tree again.
                OnPropertyChanged(nameof(Nodes));
            }
        }

        private EncsGTViewModel _encsGTViewModel;

        /// <summary>
        /// This cast assumes deviceInformation is always a Encs3mV2Information. The constructor
        /// guarantees that until something else replaces the field.
        /// </summary>
        public Encs3mV2Information devInfo
        {
            get
            {
                return (Encs3mV2Information)deviceInformation;
            }
        }

        #endregion

        #region NetWork

        /// <summary>
        /// Общие настройки.
        /// </summary>
        public Common Common { get; set; }

        /// <summary>
        /// Линии у интерфейсов к локальным сетям.
        /// </summary>
        public NetWorkLans NetWorkLans { get; set; }

        /// <summary>
        /// Видимость ограничения исходящих портов.
        /// </summary>
        public Visibility RoutingVisibility
        {
            get
            {
                // Computed from the current version on each read rather than stored, so
                // UpdateDeviceVersion raises a change for it after a version change.
                return Encs3mV2Features.NetworkRoutingVisibility(this);
            }
        }

        /// <summary>
        /// Настройки маршрутизации устройства.
        /// </summary>
        public RoutingSettings RoutingSettings { get; set; }

        /// <summary>
        /// Определяет, доступны ли в текущем устройстве настройки NAT.
        /// </summary>
        public bool NatAvailable
        {
            get
            {
                // Evaluated against the current device on each read, with no cached value.
                return Encs3mV2Features.NetWork_Nat_IsSupport(this);
            }
        }

        /// <summary>
        /// Настройки маршрутизации мест назначений и источников адресов по интерфейсам.
        /// </summary>
        public NatSettings Nat { get; set; }

        /// <summary>
        /// Видимось настроек NTP.
        /// </summary>
        public Visibility NtpSettingsVisibility
        {
            get
            {
                // Computed on each read like RoutingVisibility, and also raised again in
                // UpdateDeviceVersion.
                return Encs3mV2Features.NtpSettingsVisibility(this);
            }
        }

        /// <summary>
        /// Коллекция настроек для нескольких NTP серверов.
        /// </summary>
        public ObservableCollection<Ntp> NtpSettings { get; set; }

        #endregion

        #region AVR

        /// <summary>
        /// Настройки сценария "АВР на дискретный сигнал ввод 1 на ввод 2".
        /// </summary>
        public AvrSettings AvrSettings { get; set; }

        #endregion

        #region Ports

        /// <summary>
        /// Асинхронные порты.
        /// </summary>
        public AsyncPorts AsyncPorts { get; set; }

        /// <summary>
        /// Доступен ли модуль "Настройка RS-485 переходника"
        /// </summary>
        public bool VirtualPortsIsAvailable
        {
            get
            {
                // Evaluated from the current device on each read.
                return Encs3mV2Features.VirtualUarts_IsSupport(this);
            }
        }

        /// <summary>
        /// Виртуальные порты.
        /// </summary>
        public VirtualPorts VirtualPorts { get; set; }

        /// <summary>
        /// Порты udp.
        /// </summary>
        public UdpPorts UdpPorts { get; set; }

        /// <summary>
        /// Порты udp при работе протокола SNMP.
        /// </summary>
        public UdpSnmpPorts UdpSnmpPorts { get; set; }

        #endregion

        public Devices Devices { get; set; }

        #region ChannelsSetting

        /// <summary>
        /// Настройки каналов.
        /// </summary>
        public ChannelsSetting ChannelsSetting { get; set; }

        /// <summary>
        /// Ссылка на View.
        /// </summary>
        public ChannelsSettingsView ChannelsSettingView { get; set; }

        /// <summary>
        /// Настройки каналов ТМ104 - связанные с базами данных - используются при работе в режиме СПБТУ.
        /// </summary>
        public ObservableCollection<Iec104Settings> Channels104Settings { get; set; }

        #endregion

        #region Client

        /// <summary>
        /// Клиенты.
        /// </summary>
        public ClientsSettings ClientsSettings { get; set; }

        #endregion

        #region Iec104  - моноблок

        /// <summary>
        /// Моноблочные - привязка каналов protocolNo к путям в каталоге баз данных протоколов.
        /// </summary>
        public ChannelsAdressing ChannelsAdressing { get; set; }

        /// <summary>
        /// Моноблочные - настройки гурупп точек
        /// </summary>
        public GroupsSettings GroupsSettings { get; set; }

        #endregion

        #region IEC61850

        /// <summary>
        /// IEC61850 - основная настройка
        /// </summary>
        public Iec61850.Iec61850Model Iec61850Model { get; set; }

        #endregion

        #region Device

        /// <summary>
        /// Конструктор без параметров.
        /// </summary>
        public Encs3mV2ViewModel()
            : this(new DeviceVersion(3, 12, 6, 32))
        {
            
        }

        /// <summary>
        /// Конструктор с версией для последующей инициализации частей устройства.
        /// </summary>
        /// <param name="version"> Версия устройства. </param>
        public Encs3mV2ViewModel(DeviceVersion version)
        {
            // The device is its own parent and current device. A GT child gets this object as
            // parent and itself as current device, in AddModuleGTWithoutSelect.
            ParentDevice = this;
            CurrentDevice = this;

            // deviceInfo has to be set first, because deviceInformation is built from
            // deviceInfo.version. The build date is the time of construction.
            deviceInfo = new DeviceInfo(version, new DeviceDate(DateTime.Now));
            // The devInfo and IsActivateIec61850 casts depend on this concrete type.
            deviceInformation = new Encs3mV2Information(deviceInfo.version);

            Common = new Common(this);
            NetWorkLans = new NetWorkLans(this);
            // RoutingSettings and ClientsSettings are created without an owner, unlike the other
            // section objects.
            RoutingSettings = new RoutingSettings();

            Nat = new NatSettings(this);

            // NtpSettings and Channels104Settings start empty, and nothing in this class fills
            // them.
            NtpSettings = new ObservableCollection<Ntp>();

            AvrSettings = new AvrSettings(this);

            AsyncPorts = new AsyncPorts(this);
            VirtualPorts = new VirtualPorts(this);
            UdpPorts = new UdpPorts(this);
            UdpSnmpPorts = new UdpSnmpPorts(this);

            Devices = new Devices(this);

            GroupsSettings = new GroupsSettings(this);
            ChannelsAdressing = new ChannelsAdressing(this);

            ChannelsSetting = new ChannelsSetting(this);
            Channels104Settings = new ObservableCollection<Iec104Settings>();

            ClientsSettings = new ClientsSettings();

            // The IEC 61850 model gets this device as its owner. UpdateDeviceVersion does not call
            // into it.
            Iec61850Model = new Iec61850.Iec61850Model(this);
        }

        /// <summary>
        /// Обновляет дату изменения ревизии устройства.
        /// </summary>
        public override void UpdateModificationID()
        {
            base.UpdateModificationID();

            uint modificationId = ModificationID;
        }

        /// <summary>
        /// Обновление версии через свойство Information.version.
        /// </summary>
        public override void UpdateDeviceVersion()
        {
            // Every step is null-conditional or null-checked, so a section set to null through its
            // public setter is skipped instead of stopping the update.
            Common?.UpdateVersion();
            NetWorkLans?.UpdateVersion();
            // The visibility properties are computed, so only a change notification can refresh
            // bindings that read them before the update.
            OnPropertyChanged(nameof(RoutingVisibility));
            RoutingSettings?.UpdateVersion();
            OnPropertyChanged(nameof(NtpSettingsVisibility));

            if (NtpSettings != null)
            {
                // Each NTP entry is updated on its own because the collection holds separate
                // server settings.
                foreach (Ntp ntp in NtpSettings)
                {
                    ntp.UpdateVersion();
                }
            }

            AvrSettings?.UpdateVersion();
            AsyncPorts?.UpdateVersion();
            UdpPorts?.UpdateVersion();
            ChannelsSetting?.UpdateVersion();
            Devices?.UpdateVersion();
            
            if (Channels104Settings != null)
            {
                foreach (Iec104Settings iec104 in Channels104Settings)
                {
                    // Entries here are checked one by one for null before they are updated.
                    iec104?.UpdateVersion();
                }
            }

            ClientsSettings?.UpdateVersion();

            ChannelsAdressing?.UpdateVersion();
            GroupsSettings?.UpdateVersion();
        }

        /// <summary>
        /// Метод для получения настроек из view.
        /// </summary>
        /// <returns> Бинарная версия настроек. </returns>
        public override byte[] GetBytes()
        {
            // The driver is chosen from deviceInfo. V3 device IDs need Encs3mV2's V3 driver,
            // and all other IDs need the V2 driver. If the driver doesn't match the ID, the cast
            // throws InvalidCastException.
            DeviceDriver driver = DevicesHelper.InitDriver(deviceInfo);
            // GetModel builds its own driver again and parses a fresh model, with the EncsGT model
            // attached, so the binary always reflects the current view model.
            Encs3mV2Model model = (Encs3mV2Model)GetModel();

            Encs3mV2BinarySerializer serializer;
            
            if (DevicesHelper.IsEncs3mV3Id(deviceInfo.DeviceID))
            {
                serializer = ((Encs3mV3Driver)driver).CreateSettingsSerializer();
            }
            else
            {
                serializer = ((Encs3mV2Driver)driver).CreateSettingsSerializer();
            }

            // The bytes come from the parsed model, so only what the parser reads from this view
            // model reaches the binary.
            return serializer.Serialize(model);
        }

        public override MemoryStream GetJsonStream()
        {
            // WriteObject leaves the stream's position at its end, so a caller has to reset
            // Position before reading. The caller also owns the stream and disposes it.
            MemoryStream jsonStream = new MemoryStream();

            Encs3mV2Model model = (Encs3mV2Model)GetModel();

            // The JSON is serialized from the model, not from the view model. It therefore
            // includes the EncsGT model attached in GetModel.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Encs3mV2Model));
            serializer.WriteObject(jsonStream, model);

            return jsonStream;
        }

        public override DeviceModel GetModel()
        {
            // Follows the same driver choice as GetBytes: a V3 device ID takes the Encs3mV3Driver
            // branch, and any other ID takes the Encs3mV2Driver branch.
            DeviceDriver driver = DevicesHelper.InitDriver(deviceInfo);

            Encs3mV2Report report;
            Encs3mV2Parser parser;
            if (DevicesHelper.IsEncs3mV3Id(deviceInfo.DeviceID))
            {
                report = ((Encs3mV3Driver)driver).CreateSettingsReport();
                parser = ((Encs3mV3Driver)driver).CreateSettingsParser();
            }
            else
            {
                report = ((Encs3mV2Driver)driver).CreateSettingsReport();
                parser = ((Encs3mV2Driver)driver).CreateSettingsParser();
            }

            // A new initializer is created for each parse, so no state carries over from one
            // GetModel call to the next.
            Encs3mV2Initializer initializer = new Encs3mV2Initializer();
            
            // The parser reads the sections of this view model and returns a new model. Nothing is
            // cached between calls.
            Encs3mV2Model model = parser.Parse(this, initializer);
            // The GT model is set in both branches. A model built after the child is removed
            // therefore never keeps an older GT model.
            if (encsGTViewModel != null)
            {
                // This cast needs the child's GetModel to return an EncsGTModel.
                model.EncsGTModel = (EncsGT.Model.EncsGTModel)encsGTViewModel.GetModel();
            }
            else
            {
                model.EncsGTModel = null;
            }

            return model;
        }

        public override DeviceReport GetReport()
        {
            // Returns the report from the matching driver, already filled from this view model
            // through Init.
            DeviceDriver driver = DevicesHelper.InitDriver(deviceInfo);

            if (DevicesHelper.IsEncs3mV3Id(deviceInfo.DeviceID))
            {
                Encs3mV2Report reportV3 = ((Encs3mV3Driver)driver).CreateSettingsReport();
                reportV3.Init(this);
                return reportV3;
            }
            
            Encs3mV2Report reportV2 = ((Encs3mV2Driver)driver).CreateSettingsReport();
            reportV2.Init(this);
            return reportV2;
        }

        public override string CheckViewModel()
        {
            // Checks the view model itself and returns the checker's message string from the
            // driver that matches the device ID.
            DeviceDriver driver = DevicesHelper.InitDriver(deviceInfo);

            if (DevicesHelper.IsEncs3mV3Id(deviceInfo.DeviceID))
            {
                Encs3mV2Checker checkerV3 = ((Encs3mV3Driver)driver).CreateSettingsChecker();
                return checkerV3.CheckViewModel(this);
            }
            else
            {
                Encs3mV2Checker checkerV2 = ((Encs3mV2Driver)driver).CreateSettingsChecker();
                return checkerV2.CheckViewModel(this);
            }
        }

        public override string CheckModel()
        {
            // Parses a fresh model and checks it. Unlike GetModel, this path does not attach the
            // EncsGT model, so the check covers only what the parser produces for this device.
            DeviceDriver driver = DevicesHelper.InitDriver(deviceInfo);

            if (DevicesHelper.IsEncs3mV3Id(deviceInfo.DeviceID))
            {
                Encs3mV2Parser parserV3 = ((Encs3mV3Driver)driver).CreateSettingsParser();
                Encs3mV2Initializer initializerV3 = new Encs3mV2Initializer();
                Encs3mV2Model modelV3 = parserV3.Parse(this, initializerV3);

                Encs3mV2Checker checkerV3 = ((Encs3mV3Driver)driver).CreateSettingsChecker();
                return checkerV3.CheckModel(modelV3);
            }
            else
            {
                Encs3mV2Parser parserV2 = ((Encs3mV2Driver)driver).CreateSettingsParser();
                Encs3mV2Initializer initializerV2 = new Encs3mV2Initializer();
                Encs3mV2Model modelV2 = parserV2.Parse(this, initializerV2);

                Encs3mV2Checker checkerV2 = ((Encs3mV2Driver)driver).CreateSettingsChecker();
                return checkerV2.CheckModel(modelV2);
            }
        }

        public override void EndPolling()
        {
            // ChannelsSettingView is set only in CreateNodes_Channels, which needs at least one
            // channel; without it the call is skipped.
            ChannelsSettingView?.EndPolling();
        }

        #endregion

        #region MODULE_GT

            /// <summary>
            /// Builds an EncsGT module from the hex lines held in this method. The lines are parsed
            /// into a HexFile, the device info is read from that image to choose a driver, and the
            /// driver turns the image bytes into a model and then a view model. The new view model
            /// becomes the GT child without changing the selected node.
            /// </summary>
            public void AddModuleGT()
            {
                List<string> hexLines = new List<string>()
                {
                    ":100000008964FA9A5FE60F00804F120038FF44457A",
                    ":100010004641554C54000000000000000000000064",
                    ":1000200000000000000000000000000000000000D0",
                    ":1000300000000000000000000000000000000000C0",
                    ":1000400000000000000000000000000000000000B0",
                    ":1000500000000000000000000000000000000000A0",
                    ":100060000000000000000000000000000000000090",
                    ":100070000000000000000000000000000000000080",
                    ":1000800000000000000000000000000000004E6FB3",
                    ":100090006E6500000000000000000000000000008D",
                    ":1000A0000000000000000000000000000000000050",
                    ":1000B0000000000000000000000000000000000040",
                    ":1000C0000000000000000000000000000000000030",
                    ":1000D0000000000000000000000000000000000020",
                    ":1000E0000000000000000000000000000000000010",
                    ":1000F0000000000000000000000000000000000000",
                    ":1001000000000000000000000000000000000000EF",
                    ":1001100000000000000000000000000000000000DF",
                    ":1001200000000000000000000000000000000000CF",
                    ":1001300000000000000000000000000000000000BF",
                    ":1001400000000000000000000000000000000000AF",
                    ":10015000000000000000000000000000000000009F",
                    ":10016000000000000000000000000000000000008F",
                    ":10017000000000000000000000000000000000007F",
                    ":100180000000000000000000000000000000FFFF71",
                    ":100190000302FFFF004B000050C3000004000E00EC",
                    ":1001A0000300030077450100080808083C03061116",
                    ":1001B000070B0A000105040607000D0308020E09DB",
                    ":1001C0000A0B000C000202020202020202020202F8",
                    ":1001D00002020202024F4B0000000000000000007B",
                    ":1001E000000000000000000000000000000000000F",
                    ":1001F00000000000000000000000000000000000FF",
                    ":100200000000000000000007434F4E4E45435400DD",
                    ":1002100000000000000000000000000000000000DE",
                    ":1002200000000000000000000000000000000000CE",
                    ":10023000000000000000000000000A4E4F20434173",
                    ":10024000525249455200000000000000000000002A",
                    ":10025000000000000000000000000000000000009E",
                    ":1002600000000000000000000000000000054552F2",
                    ":10027000524F52000000000000000000000000008B",
                    ":10028000000000000000000000000000000000006E",
                    ":10029000000000000000000000000000000000005E",
                    ":10083000FFFFFFFF044154453000000000000000AE",
                    ":1008400000000000000000000000000000000000A8",
                    ":100850000000000000000000000000000000000098",
                    ":10086000000000000000000000000000000003FF86",
                    ":10087000030001FF000002FF00FF000000FFFFFF78",
                    ":1008A000FFFFFFFFFFFFFFFFFFFFFFFFFFFF015203",
                    ":1008B0000000000000000000000000000000000038",
                    ":1008C0000000000000000000000000000000000028",
                    ":1008D0000000000000000000000000000000000018",
                    ":1008E000000000000000000000FF280000FF0000E2",
                    ":1008F00000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF07",
                    ":10092000FFFFFFFFFFFFFFFF032B2B2B000000004B",
                    ":1009300000000000000000000000000000000000B7",
                    ":1009400000000000000000000000000000000000A7",
                    ":100950000000000000000000000000000000000097",
                    ":10096000000000FF010000FF000000FFFFFFFFFF8D",
                    ":1009A000FFFF06415453303D3000000000000000BE",
                    ":1009B0000000000000000000000000000000000037",
                    ":1009C0000000000000000000000000000000000027",
                    ":1009D00000000000000000000000000003FF030012",
                    ":1009E00001FF000004FF00FF000000FFFFFFFFFF0A",
                    ":100A1000FFFFFFFFFFFFFFFFFFFFFFFF0641544502",
                    ":100A2000305631000000000000000000000000000F",
                    ":100A300000000000000000000000000000000000B6",
                    ":100A400000000000000000000000000000000000A6",
                    ":100A500000000000000003FF030001FF000003FF8F",
                    ":100A600000FF000000FFFFFFFFFFFFFFFFFFFFFF92",
                    ":100A9000FFFFFFFFFFFF2341542B434744434F4ECB",
                    ":100AA000543D312C224950222C22696E7465726E9D",
                    ":100AB00065742E6D74732E727522000000000000A4",
                    ":100AC0000000000000000000000000000000000026",
                    ":100AD00003FF050001FF000005FF00FF000000FF0D",
                    ":100B10000C415444542A39392A2A2A31230000002E",
                    ":100B200000000000000000000000000000000000C5",
                    ":100B300000000000000000000000000000000000B5",
                    ":100B40000000000000000000000003FF3C0002FF66",
                    ":100B5000000006FF03FF000009FF00FF000000FF88",
                    ":100B8000FFFFFFFFFFFFFFFFFFFF0341544800008F",
                    ":100B90000000000000000000000000000000000055",
                    ":100BA0000000000000000000000000000000000045",
                    ":100BB0000000000000000000000000000000000035",
                    ":100BC0000000000003FF140001FF00000AFF00FF07",
                    ":100BD000000000FFFFFFFFFFFFFFFFFFFFFFFFFF22",
                    ":100C0000FFFFFFFF032B2B2B000000000000000064",
                    ":100C100000000000000000000000000000000000D4",
                    ":100C200000000000000000000000000000000000C4",
                    ":100C3000000000000000000000000000000000FFB5",
                    ":100C4000020000FF000000FFFFFFFFFFFFFFFFFFAC",
                    ":100C7000FFFFFFFFFFFFFFFFFFFFFFFFFFFF03413E",
                    ":100C800054480000000000000000000000000000C8",
                    ":100C90000000000000000000000000000000000054",
                    ":100CA0000000000000000000000000000000000044",
                    ":100CB000000000000000000003FF0A0001FF000028",
                    ":100CC0000EFF00FF000000FFFFFFFFFFFFFFFFFF21",
                    ":100CF000FFFFFFFFFFFFFFFF06415453303D300071",
                    ":100D000000000000000000000000000000000000E3",
                    ":100D100000000000000000000000000000000000D3",
                    ":100D200000000000000000000000000000000000C3",
                    ":100D3000000003FF030001FF00000FFF00FF0000A1",
                    ":100D400000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFB2",
                    ":100D7000FFFF03415441000000000000000000009C",
                    ":100D80000000000000000000000000000000000063",
                    ":100D90000000000000000000000000000000000053",
                    ":100DA00000000000000000000000000002FF28001A",
                    ":100DB00002FF000011FF03FF01000DFF04FF01000F",
                    ":100DC00008FF00FF000000FFFFFFFFFFFFFFFFFF26",
                    ":100DE000FFFFFFFFFFFFFFFFFFFFFFFF112ACEE620",
                    ":100DF000E8E4E0EDE8E520EEF2E2E5F2E02A0000CA",
                    ":100E000000000000000000000000000000000000E2",
                    ":100E100000000000000000000000000000000000D2",
                    ":100E200000000000000000FF050003FF010009FFB3",
                    ":100E300000FF000000FFFFFFFFFFFFFFFFFFFFFFBE",
                    ":100E6000FFFFFFFFFFFF112ACEE6E8E4E0EDE8E533",
                    ":100E700020EEF2E2E5F2E02A0000000000000000AF",
                    ":100E80000000000000000000000000000000000062",
                    ":100E90000000000000000000000000000000000052",
                    ":100EA00000FF050003FF01000DFF00FF000000FF31",
                    ":1011B000FFFFFFFFFFFFFFFFFFFFFFFF0A4E4F2074",
                    ":1011C0004341525249455200000000000000000017",
                    ":1011D000000000000000000000000000000000000F",
                    ":1011E00000000000000000000000000000000007F8",
                    ":1011F00001000452494E47000000000000000000BA",
                    ":1012000000000000000000000000000000000000DE",
                    ":1012100000000000000000000000000000000000CE",
                    ":101220000000000000100000072A505353544B3AAE",
                    ":1012300000000000000000000000000000000000AE",
                    ":10124000000000000000000000000000000000009E",
                    ":101250000000000000000000000000FF2800FFFF69",
                    ":04151C005AC1A9F80F",
                    ":00152001CA",
                };

                HexFile hexModule = new HexFile();
                string hexMessage = HexParser.Parse(ref hexModule.hexLines, hexLines);

                // The driver comes from the device info stored in the image, not from this
                // device's deviceInfo.
                DeviceInfo deviceInfo = hexModule.GetDeviceInfo();
                DeviceDriver driver = DevicesHelper.InitDriver(deviceInfo);
                DeviceModel model = driver.GetDeviceModel(hexModule.GetBytes());
                DeviceViewModel deviceViewModel = driver.GetDeviceViewModel(model);

                // The cast requires the driver chosen from the image to produce a
                // EncsGTViewModel. Otherwise it throws InvalidCastException.
                AddModuleGTWithoutSelect((EncsGTViewModel)deviceViewModel);
            }

            public void AddModuleGT(EncsGTViewModel encsViewModel)
            {
                AddModuleGTWithoutSelect(encsViewModel);

                // This overload also makes the new module the selected node. The parameterless
                // AddModuleGT leaves the selection as it was.
                ConfiguratorSettings.SelectedNodeViewModel = encsGTViewModel;
            }

            public void AddModuleGTWithoutSelect(EncsGTViewModel encsViewModel)
            {
                // The index is looked up before the field is replaced, so an existing GT node can
                // be swapped in place. With Nodes = [Ethernet, Ieds, oldGT] the index is 2, and
                // the new module takes slot 2. With no current child, IndexOf(null) normally gives
                // -1 and the module is appended.
                int index = Nodes.IndexOf(encsGTViewModel);

                // The setter raises change notifications for encsGTViewModel and Nodes.
                encsGTViewModel = encsViewModel;

                // The child points back to this device as parent and is its own current device,
                // the same pattern as the constructor uses for this device.
                encsGTViewModel.ParentDevice = this;
                encsGTViewModel.CurrentDevice = encsGTViewModel;
                // The child shares this device's ConfiguratorSettings instance, so a selection
                // made through either one affects both.
                encsGTViewModel.ConfiguratorSettings = ConfiguratorSettings;

                if (index < 0)
                {
                    Nodes.Add(encsGTViewModel);
                }
                else
                {
                    Nodes[index] = encsGTViewModel;
                }

                // Raised again after Nodes has changed, so that bindings read the updated tree.
                OnPropertyChanged(nameof(encsGTViewModel));

                RefreshName();
            }

        #endregion

        #region SaveToHex

        public override void SaveToHex(string name)
        {
            string encsBytesItemProject = name;

            // GetBytes runs before anything else, so if the device settings cannot be serialized,
            // neither file is written.
            SaveDeviceToHex(encsBytesItemProject, GetBytes());

            if (encsGTViewModel != null)
            {
                // The GT module is saved next to the device under the same name with "(GT)"
                // appended, so "Sub1" produces "Sub1(GT)".
                string encsGTBytesItem = $"{name}(GT)";

                SaveDeviceToHex(encsGTBytesItem, encsGTViewModel.GetBytes());
            }
        }

        #endregion

        #region CreateNodes

                /// <summary>
                /// Определяет возможность активации iec61850.
                /// </summary>
                public bool IsActivateIec61850
                {
                    get
                    {
                        // Uses the same direct cast as devInfo and needs deviceInformation to be
                        // an Encs3mV2Information.
                        return ((Encs3mV2Information)deviceInformation).isActivateIec61850;
                    }
                }

                public void CreateNodes_Common()
                {
                    // Sets the device's own panel rather than adding a child node, so the general
                    // settings show when the device node itself is selected.
                    Panel = new CommonView();
                    Panel.DataContext = this;
                }

                public void CreateNodes_Network()
                {
                    // The network node's panel is bound to the device view model rather than to a
                    // section object, so the view reaches Common, NetWorkLans, Nat and the rest
                    // through it.
                    NodeViewModel Ethernet = new NodeViewModel(Localization.Network, this, this);
                    Ethernet.Panel = new EthernetView();
                    Ethernet.Panel.DataContext = this;
                    Nodes.Add(Ethernet);
                }

                public void CreateNodes_Devices()
                {
                    var Ieds = new NodeViewModel(Localization.Ieds, this, this);
                    // DevicesView receives the device through its constructor. No DataContext is
                    // set here, unlike the other nodes.
                    Ieds.Panel = new DevicesView(this);
                    Nodes.Add(Ieds); 
                }

                public void CreateNodes_RS485()
                {
                    // The ports node is added only when at least one asynchronous or UDP port
                    // exists. With 0 async ports and 2 UDP ports it is added; with 0 and 0 it is
                    // not.
                    if (AsyncPorts.ListAsyncPorts.Count > 0 || UdpPorts.ListUdpPorts.Count > 0)
                    {
                        var RS485 = new NodeViewModel(Localization.Ports, this, this);
                        RS485.Panel = new PortsView();
                        RS485.Panel.DataContext = this;
                        Nodes.Add(RS485);
                    }
                }

                public void CreateNodes_Groups()
                {
                    // Groups and Channels are added under the same condition, that ChannelsSetting
                    // holds at least one channel.
                    if (ChannelsSetting.Channels.Count > 0)
                    {
                        var Groups = new NodeViewModel(Localization.Groups, this, this);
                        Groups.Panel = new GroupsView(this);
                        Groups.Panel.DataContext = this;
                        Nodes.Add(Groups);
                    }
                }

                public void CreateNodes_Channels()
                {
                    if (ChannelsSetting.Channels.Count > 0)
                    {
                        var Channels = new NodeViewModel(Localization.Channels, this, this);
                        // The view is kept in a property so that EndPolling can reach it later.
                        ChannelsSettingView = new ChannelsSettingsView(this);
                        Channels.Panel = ChannelsSettingView;
                        Nodes.Add(Channels);
                    }
                }

                public void CreateNodes_Iec61850()
                {
                    // только для устройств версии 3
                    if (DevicesHelper.IsEncs3mV3Id(deviceInformation.deviceId) == true
                        && IsActivateIec61850 == true
                        )
                    {
                        // A dedicated Iec61850NodeViewModel is used here instead of the plain
                        // NodeViewModel that the other nodes use.
                        NodeViewModel Iec61850 = new Iec61850NodeViewModel("IEC 61850", this, this);
                        Iec61850.Panel = new Iec61850View(this);
                        Iec61850.Panel.DataContext = this;
                        Nodes.Add(Iec61850);
                    }
                }

                public void CreateNodes_GTModule()
                {
                    // The GT node is added only when a child module is present, and it goes after
                    // any nodes that the other CreateNodes_ methods added earlier.
                    if (encsGTViewModel != null)
                    {
                        Nodes.Add(encsGTViewModel);
                    }
                }

        #endregion
    }
}
