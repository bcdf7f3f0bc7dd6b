/*
 * Maps each ENCS3M firmware version to a driver that creates the matching serializer, parser,
 * initializer, checker and error-code translator, and turns device data into models and view
 * models. Binary images go through the driver's serializer, while JSON streams are read with
 * DataContractJsonSerializer. A view model is built by the version's parser; then any GT submodule
 * is attached through the EncsGT driver chosen by that module's firmware number, and RefreshName
 * runs last. Drivers obtained through GetDriver are cached in a static dictionary, one instance
 * per version.
 */
using System.Collections.Generic;
using System.IO;
using Es.Devices.Common.Network;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;
using PeldeZa.Devices.Encs.EncsGT.Model;

namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    public abstract class Encs3mDriver : DeviceDriver
    {
        /// <summary>
        /// Filled lazily by GetDriver; an entry, once added, is reused for every later request for
        /// that version.
        /// </summary>
        private static Dictionary<Encs3mVersion, Encs3mDriver> Drivers =
            new Dictionary<Encs3mVersion, Encs3mDriver>();

        public abstract Encs3mVersion Version { get; }


        public abstract Encs3mBinarySerializer CreateSettingsSerializer();
        public abstract Encs3mParser CreateSettingsParser();
        public abstract Encs3mInitializer CreateSettingsInitializer();
        public abstract Encs3mChecker CreateSettingsChecker();

        public abstract Encs3mErrorCodeTranslator CreateErrorCodeTranslator();

        public override List<NetworkDeviceType> DeviceTypeId
        {
            get
            {
                return new List<NetworkDeviceType>()
                {
                    NetworkDeviceType.ENCS3
                };
            }
        }

        public override DevicesHelper.DeviceId DeviceType
        {
            get { return DevicesHelper.DeviceId.ENCS3_648; }
        }


        public override string DeviceTypeName
        {
            get { return Properties.OEM.Encs3m; }
        }

        public override string DeviceName
        {
            get { return Properties.OEM.Encs3m_v1; }
        }

        public override string ModificationDefault
        {
            get { return Properties.OEM.Encs3m ?? ""; }
        }


        /// <summary>
        /// If CreateDriver returns null for a version it does not map, that null is stored, so
        /// later calls for the same version also return null without retrying.
        /// </summary>
        public static Encs3mDriver GetDriver(Encs3mVersion version)
        {
            if (!Drivers.ContainsKey(version))
            {
                Drivers.Add(version, CreateDriver(version));
            }

            return Drivers[version];
        }

        /// <summary>
        /// Only V0 and V1 are mapped; any other value yields null. Each call builds a new instance,
        /// so callers that use this directly, such as InitDriver, bypass the cache.
        /// </summary>
        private static Encs3mDriver CreateDriver(Encs3mVersion version)
        {
            switch (version)
            {
                case Encs3mVersion.V0:
                    return new Encs3mV0Driver();
                case Encs3mVersion.V1:
                    return new Encs3mV1Driver();
                default:
                    return null;
            }
        }

        public static Encs3mBinarySerializer CreateSerializer(Encs3mVersion version)
        {
            return GetDriver(version).CreateSettingsSerializer();
        }


        /// <summary>
        /// The base Deserialize(byte[]) looks up a serializer again through
        /// CreateSerializer(Version), so the byte layout used is the one registered for this
        /// driver's version.
        /// </summary>
        public override DeviceModel GetDeviceModel(byte[] data)
        {
            return CreateSettingsSerializer().Deserialize(data);
        }


        /// <summary>
        /// Reads the DataContract JSON form of Encs3mModel from the stream's current position; only
        /// members marked [DataMember] in Encs3mModel are filled.
        /// </summary>
        public override DeviceModel GetDeviceModel(MemoryStream stream)
        {
            var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Encs3mModel));
            var model = (Encs3mModel)serializer.ReadObject(stream);
            return model;
        }


        /// <summary>
        /// The model must be an Encs3mModel, or the casts throw. The GT driver is chosen by casting
        /// the GT module's ver_proshivka to EncsGTVersion, and that driver's parser turns the GT
        /// model into the submodule added here; without a GT model, the view model's GT part is set
        /// to null.
        /// </summary>
        public void GetDeviceGTViewModel(Encs3mViewModel viewModel, DeviceModel model)
        {
            if (((Encs3mModel)model).EncsGTModel != null)
            {
                var driver = EncsGTDriver.GetDriver(
                    (EncsGTVersion)((Encs3mModel)model).EncsGTModel.deviceInformation.firmwareVersion.ver_proshivka);

                viewModel.AddModuleGTWithoutSelect(driver.CreateSettingsParser().Parse(((Encs3mModel)model).EncsGTModel));
            }
            else
            {
                viewModel.encsGTViewModel = null;
            }
        }



        /// <summary>
        /// Defaults go through the same parse path as loaded settings, into a new view model.
        /// </summary>
        public override DeviceViewModel GetDefaultDeviceViewModel()
        {
            return GetDeviceViewModel(CreateSettingsInitializer().Init());
        }

        /// <summary>
        /// Order matters: the parser produces the view model first, the GT submodule is attached to
        /// it, and only then is RefreshName called.
        /// </summary>
        public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
        {
            var viewModel = CreateSettingsParser().Parse((Encs3mModel)model);

            GetDeviceGTViewModel(viewModel, model);
            viewModel.RefreshName();

            return viewModel;
        }

        /// <summary>
        /// Any exception from parsing or from attaching the GT module is logged and swallowed, and
        /// the method returns null, so callers have to handle a null view model.
        /// </summary>
        public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
        {
            try
            {
                var newViewModel = CreateSettingsParser().Parse((Encs3mViewModel)viewModel, (Encs3mModel)model);
                GetDeviceGTViewModel(newViewModel, model);
                newViewModel.RefreshName();

                return newViewModel;
            }
            catch (System.Exception e)
            {
                AppServices.Log.Write(e);
            }

            return null;
        }


        /// <summary>
        /// Accepts only id_device 3 with ver_microprogramms 9; ver_proshivka is then cast to
        /// Encs3mVersion and a fresh driver is built, which is null for values other than V0 and
        /// V1. Any other device version returns null.
        /// </summary>
        public override DeviceDriver InitDriver(DeviceVersion version)
        {
            if ((version.id_device == 3)
                &&
                (version.ver_microprogramms == 9)
            )
            {
                return CreateDriver((Encs3mVersion)version.ver_proshivka);
            }

            return null;
        }

    }
}
