/*
 * Resolves an EncsGT firmware version to a driver and routes device data through that driver's
 * serializer, parser and initializer. GetDriver keeps one driver per version in a static cache and
 * builds it on first request. Bytes become a model through the serializer, and a model becomes a
 * view model through the parser. A default view model comes from the initializer's model, passed
 * through the same parser. JSON streams are read straight into EncsGTModel, bypassing the
 * version-specific helpers.
 */
using Es.Devices.Common.Network;
using System;
using System.Collections.Generic;
using System.IO;

namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    public abstract class EncsGTDriver : DeviceDriver
    {
        /// <summary>
        /// Filled lazily by GetDriver, so each version's driver is built once and then reused by
        /// every caller.
        /// </summary>
        static Dictionary<EncsGTVersion, EncsGTDriver> Drivers = new Dictionary<EncsGTVersion, EncsGTDriver>();

        public abstract EncsGTVersion Version { get; }
        public abstract EncsGTBinarySerializer CreateSettingsSerializer();
        public abstract EncsGTParser CreateSettingsParser();
        public abstract EncsGTInitializer CreateSettingsInitializer();

        #region DeviceInfo
        public override List<NetworkDeviceType> DeviceTypeId
        {
            // Each read returns a new one-element list holding the default NetworkDeviceType
            // value.
            get { return new List<NetworkDeviceType>() { default(NetworkDeviceType) }; }
        }

        public override DevicesHelper.DeviceId DeviceType
        {
            get { return DevicesHelper.DeviceId.ENCS3_GT; }
        }

        public override string DeviceTypeName
        {
            get { return Properties.Localization.GtModule; }
        }

        public override string DeviceName { get { return Properties.Localization.GtModule; } }

        public override string ModificationDefault
        {
            get { return "" + Properties.Localization.GtModule; }
        }
        #endregion

        #region Start
        /// <summary>
        /// On a miss, CreateDriver builds the driver and the result is stored, so repeated calls
        /// for V1 return the same EncsGTV1Driver object.
        /// </summary>
        public static EncsGTDriver GetDriver(EncsGTVersion version)
        {
            if (!Drivers.ContainsKey(version))
            {
                Drivers.Add(version, CreateDriver(version));
            }
            return Drivers[version];
        }

        /// <summary>
        /// Any version other than V0 or V1 yields null.
        /// </summary>
        private static EncsGTDriver CreateDriver(EncsGTVersion version)
        {
            switch (version)
            {
                case EncsGTVersion.V0: return new EncsGTV0Driver();
                case EncsGTVersion.V1: return new EncsGTV1Driver();
                default: return null;
            }
        }

        public static EncsGTBinarySerializer CreateSerializer(EncsGTVersion version)
        {
            return GetDriver(version).CreateSettingsSerializer();
        }
        #endregion

        #region Actions

        /// <summary>
        /// The binary layout differs by version, so the concrete driver's serializer decodes the
        /// bytes.
        /// </summary>
        public override DeviceModel GetDeviceModel(byte[] bytes)
        {
            var serializer = CreateSettingsSerializer();
            return serializer.Deserialize(bytes);
        }

        /// <summary>
        /// Reads the JSON written by EncsGTViewModel.GetJsonStream, starting at the stream's
        /// current position.
        /// </summary>
        public override DeviceModel GetDeviceModel(MemoryStream stream)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EncsGTModel));
            return (EncsGTModel)serializer.ReadObject(stream);
        }

        /// <summary>
        /// Runs the initializer's model through GetDeviceViewModel, so a default view model gets
        /// the same parsing and name refresh as a loaded one.
        /// </summary>
        public override DeviceViewModel GetDefaultDeviceViewModel()
        {
            var initializer = CreateSettingsInitializer();
            var newModel = initializer.Init();
            return GetDeviceViewModel(newModel);
        }

        public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
        {
            var parser = CreateSettingsParser();
            var viewModel = parser.Parse((EncsGTModel)model);
            viewModel.RefreshName();
            return viewModel;
        }

        /// <summary>
        /// Any failure, including a view model or model of the wrong type, is logged and turned
        /// into a null result rather than thrown.
        /// </summary>
        public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
        {
            try
            {
                var parser = CreateSettingsParser();
                var vm = parser.Parse((ViewModel.EncsGTViewModel)viewModel, (EncsGTModel)model);
                vm.RefreshName();

                return vm;
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
            }
            return null;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Only device id 26 is accepted, and its firmware value is cast to EncsGTVersion. A new
        /// driver is built through CreateDriver rather than taken from the GetDriver cache, and
        /// unknown versions give null.
        /// </summary>
        public override DeviceDriver InitDriver(DeviceVersion version)
        {
            if (version.id_device == 26)
            {
                return CreateDriver((EncsGTVersion)(int)version.ver_proshivka);
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
