/*
 * View model for a GT module in the configurator tree: it holds the settings groups edited by the
 * views and builds its nodes and panels. It turns its state back into a model, bytes or JSON by
 * resolving the driver from deviceInformation.firmwareVersion.ver_proshivka. That driver's parser
 * then builds an EncsGTModel from this view model. A module stands alone when ParentDevice is
 * itself, or sits under an Encs3m or Encs3mV2 device.
 */
using PeldeZa.Devices.Encs.EncsGT.View;
using EnsCommon;
using System.Collections.Generic;
using System.Windows;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class EncsGTViewModel : DeviceViewModel
    {
        #region CommonSettings
        public CommonSettings commonSettings { get; set; }
        #endregion

        #region Ping
        /// <summary>
        /// Computed through EncsGTFeatures on every read.
        /// </summary>
        public Visibility PingVisibility => EncsGTFeatures.PingVisibility(this);

        public PingSettings pingSettings { get; set; }
        #endregion

        #region Modem
        public ModemSettings modemSettings { get; set; }
        #endregion

        #region States
        public CommandsSettings commandsSettings { get; set; }
        #endregion

        #region Initialize
        /// <summary>
        /// Starts as its own parent, which RemoveDevice treats as standalone. The context menu is
        /// cleared so it holds only the remove entry.
        /// </summary>
        public EncsGTViewModel()
        {
            ParentDevice = this;
            DeviceName = Properties.Localization.GtModule;

            ContextMenuItems.Clear();
            var removeItem = new ContextMenuItem($"{Properties.Localization.Remove} {DeviceName}",
                new DelegateCommand(d => RemoveDevice()));
            ContextMenuItems.Add(removeItem);
        }
        #endregion

        #region Actions
        /// <summary>
        /// firmwareVersion must be set first. The parser builds the model from this view model,
        /// with help from the same driver's initializer.
        /// </summary>
        public override DeviceModel GetModel()
        {
            var driver = Model.EncsGTDriver.GetDriver((Model.EncsGTVersion)deviceInformation.firmwareVersion.ver_proshivka);
            var parser = driver.CreateSettingsParser();
            var initializer = driver.CreateSettingsInitializer();
            return parser.Parse(this, initializer);
        }

        /// <summary>
        /// Produces the version-specific binary layout that EncsGTDriver.GetDeviceModel(byte[])
        /// decodes.
        /// </summary>
        public override byte[] GetBytes()
        {
            var driver = Model.EncsGTDriver.GetDriver((Model.EncsGTVersion)deviceInformation.firmwareVersion.ver_proshivka);
            var model = (Model.EncsGTModel)GetModel();
            var serializer = driver.CreateSettingsSerializer();
            var bytes = serializer.Serialize(model);
            return bytes;
        }

        public override void RefreshName()
        {
            Name = $"{DeviceName}";
        }
        #endregion

        #region Nodes
        public void CreateNodes_Common()
        {
            Panel = new EncsGTView();
            Panel.DataContext = this;
        }

        /// <summary>
        /// Each call appends another node, so repeated calls add duplicates.
        /// </summary>
        public void CreateNodes_Modem()
        {
            var modemNode = new NodeViewModel(Properties.Localization.Modem, this, this);
            modemNode.Panel = new ModemSettingsView();
            modemNode.Panel.DataContext = this;
            Nodes.Add(modemNode);
        }

        /// <summary>
        /// commandsSettings must be set first, because all four views receive it when constructed,
        /// so the parent node and its three children share that one object.
        /// </summary>
        public void CreateNodes_States()
        {
            var commandsNode = new NodeViewModel(Properties.Localization.States, this, this);
            commandsNode.Panel = new StatesSettingsView(commandsSettings);
            commandsNode.Nodes = new System.Collections.ObjectModel.ObservableCollection<NodeViewModel>();

            var commandsItemNode = new NodeViewModel(Properties.Localization.Commands, this, this);
            commandsItemNode.Panel = new CommandsSettingsView(commandsSettings);
            commandsNode.Nodes.Add(commandsItemNode);

            commandsItemNode = new NodeViewModel(Properties.Localization.Answers, this, this);
            commandsItemNode.Panel = new AnswersSettingsView(commandsSettings);
            commandsNode.Nodes.Add(commandsItemNode);

            commandsItemNode = new NodeViewModel(Properties.Localization.Messages, this, this);
            commandsItemNode.Panel = new MessagesSettingsView(commandsSettings);
            commandsNode.Nodes.Add(commandsItemNode);

            Nodes.Add(commandsNode);
        }
        #endregion

        #region JSON
        /// <summary>
        /// The returned stream is positioned after the JSON, so a reader must rewind it; ToArray is
        /// unaffected.
        /// </summary>
        public override System.IO.MemoryStream GetJsonStream()
        {
            var stream = new System.IO.MemoryStream();

            var model = (Model.EncsGTModel)GetModel();
            var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Model.EncsGTModel));
            serializer.WriteObject(stream, model);

            return stream;
        }
        #endregion

        #region ContextMenu actions
        /// <summary>
        /// Under a device with id 3 of Encs3m V1 or V2 type, the module leaves the parent's nodes
        /// and the parent's link is cleared before its name refreshes. A standalone module leaves
        /// the global list instead, and any other case changes nothing.
        /// </summary>
        public override void RemoveDevice()
        {
            if (ParentDevice.deviceInfo.version.id_device == 3)
            {
                if (DevicesHelper.IsEncs3mV1Type(ParentDevice.deviceInfo.version.ver_microprogramms))
                {
                    var encs = (Devices.Encs.Encs3m.ViewModel.Encs3mViewModel)ParentDevice;
                    encs.Nodes.Remove(this);
                    encs.encsGTViewModel = null;
                    encs.RefreshName();
                }
                else if (DevicesHelper.IsEncs3mV2Type(ParentDevice.deviceInfo.version.ver_microprogramms))
                {
                    var encs = (Devices.Encs.Encs3mV2.ViewModel.Encs3mV2ViewModel)ParentDevice;
                    encs.Nodes.Remove(this);
                    encs.encsGTViewModel = null;
                    encs.RefreshName();
                }
            }
            else if (ParentDevice == this)
            {
                ConfiguratorSettings.ListDeviceViewModel.Remove(this);
            }
        }
        #endregion
    }
}
