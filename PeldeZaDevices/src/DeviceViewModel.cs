/*
 * Base view model for a device node in the configurator tree: it names the node, fills its context
 * menu, and runs copy, verify, report, save and remove actions. The base class supplies empty
 * defaults for the device-specific parts (GetJsonStream, GetBytes, GetReport, CheckViewModel), and
 * the actions call those parts. Saving runs a validation check and an optional confirmation. It
 * then writes a JSON file and a hex file that shares its base path. One SaveFileDialog instance is
 * reused by report and save, so its FileName carries over between them. deviceInformation must be
 * set before the report, copy or save actions run, because they read it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using EnsCommon;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using EnsCommon;
using System.Windows.Media.Effects;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using PeldeZa.HexFormat;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;


namespace PeldeZa.Devices
{
    //Модель отображения
    public class DeviceViewModel : NodeViewModel
    {
        /// <summary>
        /// Shared by CreateReport and SaveDeviceJsonShowDialog. The report log entry reads FileName
        /// from the last dialog shown.
        /// </summary>
        protected SaveFileDialog saveFileDialog = new SaveFileDialog();
        public DeviceInformation deviceInformation { get; set; }
        protected uint _modificationID;
        protected string _modification;
        protected string _deviceName = Localization.Ied;
        public virtual string DeviceName
        {
            get { return _deviceName; }
            set
            {
                _deviceName = value;
                // Recomputes the tree node Name from the new value.
                RefreshName();
            }
        }
        public virtual string DeviceDescriptionString
        {
            get
            {
                return String.Empty;
            }
        }

        public virtual uint ModificationID
        {
            get { return _modificationID; }
            set
            {
                _modificationID = value;
                UpdateModificationID();
            }
        }
        public virtual void UpdateModificationID()
        {
            OnPropertyChanged("ModificationID");
        }

        public virtual string ModificationDefault
        {
            // Asks the driver chosen for the current deviceInfo for its default. Modification
            // falls back to it when no explicit value is stored.
            get { return DevicesHelper.InitDriver(_deviceInfo).ModificationDefault; }
        }
        public virtual string Modification
        {
            get
            {
                // Both null and an empty string count as unset, so assigning "" brings the default
                // back.
                if (!string.IsNullOrEmpty(_modification))
                    return _modification;

                return ModificationDefault;
            }
            set
            {
                _modification = value;
                RefreshName();
            }
        }

        private string _deviceVersion = "(" + Localization.Undefined + ")";
        public string DeviceVersion
        {
            get { return _deviceVersion; }
            set
            {
                _deviceVersion = value;
                OnPropertyChanged("DeviceVersion");
            }
        }
        public ConfiguratorModel ConfiguratorSettings { get; set; }
        /// <summary>
        /// Builds five context menu items in this order: copy information, verify configuration,
        /// create report, save and remove. Each item's command calls the matching virtual method.
        /// </summary>
        public DeviceViewModel()
            : base()
        {
            ToolTipVisibility = Visibility.Visible;
            deviceInfo = new DeviceInfo();
            ContextMenuItems = new ObservableCollection<ContextMenuItem>();


            ContextMenuItem copyIedInformation =
              new ContextMenuItem(Localization.CopyIedInformation,
                  new DelegateCommand((p) =>
                  {
                      GetDeviceInformation();
                  }));
            ContextMenuItems.Add(copyIedInformation);


            ContextMenuItem iedConfigurationVerification =
              new ContextMenuItem(Localization.IedConfigurationVerification,
                  new DelegateCommand((p) =>
                  {
                      CheckViewModelCommand();
                  }));
            ContextMenuItems.Add(iedConfigurationVerification);


            ContextMenuItem createReport =
                new ContextMenuItem(Localization.CreateReport,
                 new DelegateCommand((p) =>
                 {
                     CreateReport();
                 }));
            ContextMenuItems.Add(createReport);

            ContextMenuItem saveSettingsMenu =
                new ContextMenuItem(Localization.SaveIed,
                 new DelegateCommand((p) =>
                 {
                     SaveDevice();
                 }));
            ContextMenuItems.Add(saveSettingsMenu);

            ContextMenuItem removeMenu =
                  new ContextMenuItem(Localization.RemoveIed,
                   new DelegateCommand((p) =>
                   {
                       RemoveDevice();
                   }));
            ContextMenuItems.Add(removeMenu);
        }

        public virtual void CreateReport()
        {
            // A null report means the device type has no report, and the user is told so.
            DeviceReport report = GetReport();
            if (report == null)
            {
                MessageBox.Show(Localization.ThisIedDoesNotSupportReports);
                return;
            }

            // The default file name is the device name, followed by the serial number when one is
            // specified.
            saveFileDialog.FileName = !deviceInformation.isSerialNumberSpecified ?
                        (DeviceName ?? "") : DeviceName + ' ' + deviceInformation.serialNumberString;
            saveFileDialog.Filter = "RTF files (*.rtf)|*.Rtf";
            if (saveFileDialog.ShowDialog() == true)
            {
                // The report is built and saved only if the user confirms the RTF dialog.
                // Cancelling still moves on to the CSV step.
                report.Create();
                report.SaveRtf(saveFileDialog.FileName);
            }

            // Devices with id_device 28 skip the CSV export; all other devices are offered it
            // after the RTF step.
            if (!deviceInfo.version.id_device.Equals(28u))
            {
                saveFileDialog.FileName = !deviceInformation.isSerialNumberSpecified ?
                            (DeviceName ?? "") : DeviceName + ' ' + deviceInformation.serialNumberString;
                saveFileDialog.Filter = "CSV files (*.csv)|*.csv";
                if (saveFileDialog.ShowDialog() == true)
                {
                    try
                    {
                        // CSV failures are logged and shown as a warning, so they do not stop the
                        // log event below.
                        report.CreateCsv(saveFileDialog.FileName);
                    }
                    catch (Exception exception)
                    {
                        AppServices.Log.Write(exception);
                        MessageBox.Show(Localization.SaveExcelErrorDescription, Localization.SaveExcelError, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }

            // Runs whether or not either dialog was confirmed, and records the dialog's current
            // FileName.
            ConfiguratorSettings.DeviceMainOption.GetDevice().LogEvent?.Invoke(null, new LogEventArgs(deviceInformation.ToString(), LogMessageStatus.INFO, LogMessageType.APP, saveFileDialog.FileName + " - " + Localization.CreateReportLogStatus));


        }
        private string NameInformation
        {
            get { return $"{Localization.Ied} - {DeviceName}"; }
        }

        private string SerialNumberInformation
        {
            get { return $"{Localization.SerialNumber} - {deviceInformation.serialNumberString}"; }
        }
        private string IdInformation
        {
            // The null-conditional chain yields "?" when deviceInfo itself is null.
            get { return $"Device id - {deviceInfo?.version.id_device.ToString() ?? "?"}"; }
        }

        private string FirmwareVersionInformation
        {
            get
            {
                return $"Firmware version - {deviceInfo?.version.ShortFormat.ToString() ?? "?"}";
            }
        }
        private string SettingsVersionInformation
        {
            // Reports ver_proshivka, which also appears as the last part of the firmware
            // ShortFormat.
            get { return $"Settings version - {deviceInfo?.version.ver_proshivka.ToString() ?? "?"}"; }
        }
        private string DeviceVersionInformation
        {
            get { return $"{IdInformation}, {FirmwareVersionInformation}, {SettingsVersionInformation}"; }
        }
        public virtual void GetDeviceInformation()
        {
            // Puts a single comma-separated line on the clipboard: name, serial number, device id,
            // firmware version and settings version.
            Clipboard.SetText($"{NameInformation}, {SerialNumberInformation}, {DeviceVersionInformation}");
        }

        public virtual void CheckViewModelCommand()
        {
            var erorrs = CheckViewModel();
            // An empty string from CheckViewModel means no errors were found. Any other text is
            // shown as-is.
            if (erorrs == string.Empty)
            {
                MessageBox.Show(Localization.ConfigurationTestedErrorsNotFound);
                return;
            }
            MessageBox.Show(erorrs);
        }

        public DeviceInfo deviceInfo
        {
            get { return _deviceInfo; }
            set
            {
                _deviceInfo = value;
                OnPropertyChanged("deviceInfo");
            }
        }
        private DeviceInfo _deviceInfo;

        public virtual void SetActualDeviceInformation(DeviceInformation info)
        {
            // Writes info to JSON and reads it back, so the stored object is a new instance and
            // not the caller's. Only members that the data contract serializes carry over.
            MemoryStream stream = new MemoryStream();
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(DeviceInformation));

            ser.WriteObject(stream, info);
            stream.Position = 0;
            deviceInformation = (DeviceInformation)ser.ReadObject(stream);
        }

        public virtual void UpdateDeviceVersion()
        {
        }

        public DelegateCommand DeleteKeyCommand
        {
            get
            {
                // A new command is built on each get, and its can-execute always returns true.
                return new DelegateCommand((a) =>
                {
                    RemoveDevice();
                },
                (p) => true);
            }
        }

        public virtual void RemoveDevice()
        {
            MessageBoxResult result = MessageBox.Show(
                Localization.AreYouSure ?? "",
                Localization.RemoveIed + "?",
                MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Removes this model from the configurator's device list only on Yes. Focus goes
                // back to the tree either way.
                ConfiguratorSettings.ListDeviceViewModel.Remove(this);
            }
            ConfiguratorSettings.MainTreeView.Focus();
        }

        public virtual void SaveDevice()
        {
            var erorrs = CheckViewModel();
            // Validation errors do not block saving. The user sees them and can still save by
            // answering Yes.
            if (erorrs != string.Empty)
            {
                if (MessageBoxResult.Yes == MessageBox.Show(
                    $"{Localization.SaveSettingsError}:\r\n\r\n" +
                    $"{erorrs}\r\n\r\n" +
                    $"{Localization.SaveSettingsErrorAttention}\r\n" +
                    $"{Localization.SaveSettingsAreYouSure}",
                    Localization.Attention,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning))
                {
                    SaveDeviceJsonShowDialog();
                }
            }
            else
            {
                SaveDeviceJsonShowDialog();
            }
        }

        public virtual void SaveDeviceJson(String name)
        {
            try
            {
                using (FileStream fd = System.IO.File.Create(name))
                {
                    using (MemoryStream ms = GetJsonStream())
                    {
                        // Copies the whole JSON buffer from the subclass into the new file.
                        // Exceptions from creating or writing the file are logged and shown, not
                        // rethrown.
                        var array = ms.ToArray();
                        fd.Write(array, 0, array.Length);
                        fd.Close();
                    }
                }
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
                MessageBox.Show(Localization.CreateJsonError + " - " + e.Message);
            }
        }

        public virtual void SaveDeviceJsonShowDialog()
        {
            // The name is built from the device name, the serial number in parentheses when
            // specified, the description when not empty, and a date-based suffix.
            string fileName = (!deviceInformation.isSerialNumberSpecified ? (DeviceName ?? "") : DeviceName + " (" + deviceInformation.serialNumberString + ")") + (string.IsNullOrEmpty(DeviceDescriptionString) ? "" : " " + DeviceDescriptionString) + ' ' + DateTime.Now.ToString(DateTime.Now.ToString(CultureInfo.CreateSpecificCulture("ru-RU").DateTimeFormat.ShortDatePattern));

            saveFileDialog.FileName = fileName;
            saveFileDialog.Filter = "Json files (*.json)|*.Json";
            if (saveFileDialog.ShowDialog() == true)
            {
                SaveDeviceJson(saveFileDialog.FileName);

                var pathHex = saveFileDialog.FileName;
                // Strips the extension from the chosen JSON path, so the hex file goes next to it
                // as the same base name plus ".hex".
                pathHex = pathHex.Substring(0, pathHex.LastIndexOf('.'));
                SaveToHex(pathHex);
            }
        }

        public virtual void SaveToHex(String name)
        {
            try
            {
                // SaveDeviceToHex handles its own errors, so this catch covers exceptions thrown
                // by the subclass's GetBytes.
                SaveDeviceToHex(name, GetBytes());
            }
            catch(Exception e)
            {
                AppServices.Log.Write(e);
                MessageBox.Show(Localization.CreateHexError);
            }
        }

        public virtual void SaveDeviceToHex(String name, byte[] data)
        {
            try
            {
                HexFile hexFile = new HexFile();
                // Turns the raw configuration bytes into hex record lines. Each record's ToString
                // gives one line of the output file.
                HexParser.Parse(ref hexFile.hexLines, data, true);
                List<string> lines = hexFile.hexLines.Select(x=>x.ToString()).ToList();
                System.IO.File.WriteAllLines(string.Format("{0}.hex", name), lines);
            }
            catch(Exception e)
            {
                AppServices.Log.Write(e);
                MessageBox.Show(Localization.SaveHexError);
            }
        }

        public virtual MemoryStream GetJsonStream()
        {
            return new MemoryStream();
        }

        public virtual DeviceModel GetModel()
        {
            return null;
        }

        public virtual DeviceReport GetReport()
        {
            return null;
        }

        public void UpdateDeviceInfo()
        {
            OnPropertyChanged("deviceInfo");
        }

        public virtual void RefreshName()
        {
            // Name is composed as DeviceName, then " (№serial)" when a serial is specified, then "
            // - description" when one exists. Notifications for the parts the name depends on
            // follow.
            Name = DeviceName;
            if(deviceInformation != null && deviceInformation.isSerialNumberSpecified)
                Name += " (№" + deviceInformation?.serialNumberString + ")";
            if(!string.IsNullOrEmpty(DeviceDescriptionString))
                Name += " - " + DeviceDescriptionString;
            OnPropertyChanged("DeviceName");
            OnPropertyChanged("Modification");
            OnPropertyChanged("DeviceDescriptionString");
        }

        public virtual byte[] GetBytes()
        {
            return null;
        }

        public virtual string CheckModel()
        {
            return string.Empty;
        }

        public virtual string CheckViewModel()
        {
            return string.Empty;
        }

        public virtual void EndPolling()
        {

        }
    }
}
