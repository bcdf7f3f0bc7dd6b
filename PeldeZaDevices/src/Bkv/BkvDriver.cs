/*
 * Maps each BKV firmware version to a driver that supplies that version's serializer, parser,
 * default-settings initializer, default-setting source and report. The driver uses them to move
 * settings between raw bytes, JSON, BkvModel and BkvViewModel. GetDriver keeps one shared driver
 * per version in a static cache, while InitDriver builds a fresh one from the firmware number a
 * device reports. Identity that does not change between versions, such as device type and names,
 * sits in the abstract base.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Windows;

using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.Report;
using PeldeZa.Devices.Bkv.ViewModel;
using PeldeZa.Properties;
using Network = Es.Devices.Common.Network;

namespace PeldeZa.Devices.Bkv
{
	/// <summary>
	/// Fixed sizes and counts used by the BKV settings layout; only the own-IP count depends on the
	/// firmware version.
	/// </summary>
	public static class BkvConstants
	{

		public static int MyIP_count(BkvVersion version)
		{
			// Depends on enum order: V02 and every later version get two own IP entries, while V00
			// and V01 get one. For example, V04 gives 2 and V01 gives 1.
			return version >= BkvVersion.V02 ? 2 : 1;
		}

		public const byte password_maxLength = 31;
		public const ushort length_of_info = 256;
		public const byte nb_name_lan_maxLength = 16;
		public const byte port_number = 3;
		public const byte synch_port_number = 2;
		public const byte channelRS232_number = 2;
		public const byte chanel101_number = 0;
		public const byte channel104_number = 4;
		public const byte channels_number = 4;
		public const byte max_support_device = 32;
		public const byte max_support_104_device = 4;
		public const byte uart_count = 4;
	}

	/// <summary>
	/// ConfigurationLength is the size in bytes of this version's settings image as the unit holds
	/// it: the serializer's layout and the unit's 4-byte closing word after it (the last record of
	/// the factory records).
	/// </summary>
	public class BkvV00Driver : BkvDriver
	{
		//Версия устройства
		public override BkvVersion Version => BkvVersion.V00;
		//длинна конфигурации
		public override int ConfigurationLength => 780;

		//Инициалиьзатор настроек устройства по умолчанию
		public override BkvInitializer CreateSettingsInitializer() => new BkvV0Initializer();
		//Сериализатор настроек устройства
		public override BkvBinarySerializer CreateSettingsSerializer() => new BkvV00Serializer();
		//Парсер настроек устройства
		public override BkvParser CreateSettingsParser() => new BkvV00Parser();
		public override BkvDefaultSetting CreateDefaultSetting() => new BkvDefaultSetting();
		public override BkvReport CreateSettingsReport() => new BkvReport();
	}

	public class BkvV01Driver : BkvDriver
	{
		//Версия устройства
		public override BkvVersion Version => BkvVersion.V01;
		//длинна конфигурации
		public override int ConfigurationLength => 684;

		//Инициализатор настроек устройства по умолчанию
		public override BkvInitializer CreateSettingsInitializer() => new BkvV1Initializer();
		//Сериализатор настроек устройства
		public override BkvBinarySerializer CreateSettingsSerializer() => new BkvV01Serializer();
		//Парсер настроек устройства
		public override BkvParser CreateSettingsParser() => new BkvV01Parser();
		/// <summary>
		/// V01 supplies its own default-setting class where V00 uses the base one; both versions
		/// share the same report class.
		/// </summary>
		public override BkvDefaultSetting CreateDefaultSetting() => new BkvV01DefaultSetting();
		public override BkvReport CreateSettingsReport() => new BkvReport();
	}

	public abstract class BkvDriver : DeviceDriver
	{
		/// <summary>
		/// Filled lazily by GetDriver, so each version has at most one cached driver instance that
		/// is reused afterwards.
		/// </summary>
		private static Dictionary<BkvVersion, BkvDriver> Drivers = new Dictionary<BkvVersion, BkvDriver>();

		//Версия устройства
		public abstract BkvVersion Version { get; }

		//Сериализатор настроек устройства
		public abstract BkvBinarySerializer CreateSettingsSerializer();
		//Парсер настроек устройства
		public abstract BkvParser CreateSettingsParser();
		//Инициализатор настроек устройства по умолчанию
		public abstract BkvInitializer CreateSettingsInitializer();
		public abstract BkvDefaultSetting CreateDefaultSetting();
		public abstract BkvReport CreateSettingsReport();

		public override List<Network.NetworkDeviceType> DeviceTypeId => new List<Network.NetworkDeviceType>()
		{
			Network.NetworkDeviceType.BKV
		};
		public override DevicesHelper.DeviceId DeviceType => DevicesHelper.DeviceId.BKV;

		public override string DeviceTypeName => OEM.Encs2;
		public override string DeviceName => OEM.Encs2;
		/// <summary>
		/// The ?? keeps the default modification a non-null string even when the OEM resource value
		/// is null.
		/// </summary>
		public override string ModificationDefault => OEM.Encs2 ?? "";

		public static BkvDriver GetDriver(BkvVersion version)
		{
			// For a version not listed in CreateDriver the stored value is null, and that null is
			// returned on this and every later call for the version.
			if (!Drivers.ContainsKey(version))
			{
				Drivers.Add(version, CreateDriver(version));
			}
			return Drivers[version];
		}

		/// <summary>
		/// Returns a new instance on every call with no caching; InitDriver calls it directly, so
		/// its drivers are separate from the cached ones.
		/// </summary>
		private static BkvDriver CreateDriver(BkvVersion version)
		{
			switch (version)
			{
				case BkvVersion.V00:
					return new BkvV00Driver();
				case BkvVersion.V01:
					return new BkvV01Driver();
				case BkvVersion.V02:
					return new BkvV02Driver();
				case BkvVersion.V03:
					return new BkvV03Driver();
				case BkvVersion.V04:
					return new BkvV04Driver();
				default:
					return null;
			}
		}

		public static BkvBinarySerializer CreateSerializer(BkvVersion version)
		{
			return GetDriver(version).CreateSettingsSerializer();
		}

		public override DeviceModel GetDeviceModel(byte[] bytes)
		{
			// The byte image is decoded by this driver's own serializer, so the bytes must follow
			// this version's layout.
			return CreateSettingsSerializer().Deserialize(bytes);
		}
		public override DeviceModel GetDeviceModel(MemoryStream stream)
		{
			// Reads a data-contract JSON form of BkvModel from the stream as it is, with no check
			// of the version stored inside it.
			var json = new DataContractJsonSerializer(typeof(BkvModel));
			return (BkvModel)json.ReadObject(stream);
		}
		public override DeviceViewModel GetDefaultDeviceViewModel()
		{
			// Defaults follow the same route as a device read: the default settings are parsed
			// into hex lines, flattened to bytes, decoded by the serializer and then parsed into a
			// view model.
			var defSettings = CreateDefaultSetting().GetDefaultSetting();
			var hex = new HexFormat.HexFile();
			var line = HexFormat.HexParser.Parse(ref hex.hexLines, defSettings);
			var ini = GetDeviceModel(hex.GetBytes());
			return GetDeviceViewModel(ini);
		}
		public override DeviceViewModel GetDeviceViewModel(DeviceModel model)
		{
			var viewModel = CreateSettingsParser().Parse((BkvModel)model);
			// Runs after parsing, once the parsed values are in place.
			viewModel.RefreshName();
			return viewModel;
		}
		public override DeviceViewModel GetDeviceViewModel(DeviceViewModel viewModel, DeviceModel model)
		{
			// Any failure, including a cast failing because the view model or model belongs to
			// another device type, is logged and turns into a null result instead of an exception.
			try
			{
				var vModel = (BkvViewModel)viewModel;
				vModel = CreateSettingsParser().Parse(vModel, (BkvModel)model);
				vModel.RefreshName();
				return vModel;
			}
			catch (System.Exception ex)
			{
				AppServices.Log.Write(ex);
			}
			return null;
		}
		public override DeviceDriver InitDriver(DeviceVersion version)
		{
			// Only a BKV device id is accepted. The firmware number is cast to BkvVersion and
			// gives a new, uncached driver, which is null for numbers outside V00–V04.
			if (version.id_device == (uint)DevicesHelper.DeviceId.BKV)
			{
				return CreateDriver((BkvVersion)version.ver_proshivka);
			}
			return null;
		}
	}
}
