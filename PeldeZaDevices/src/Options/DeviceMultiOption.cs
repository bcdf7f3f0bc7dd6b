/*
 * Groups several device options behind a combo-box panel and tracks which one is selected.
 * SetDeviceCurrentOption searches the options and recurses into nested ones, then selects the
 * branch that holds the target. When the panel reports a change, OptionChanged picks the first
 * option if none is selected. It then initializes the resulting main option, disconnects its
 * device, refreshes its access and view, and raises DeviceOptionsChanged.
 */
using PeldeZa.Devices;
using System;
using System.Windows.Controls;

namespace PeldeZa.Devices.Options
{    
    public class DeviceMultiOption : DeviceOption
    {
        #region Fields

        private DeviceOption _selectedOption;

        #endregion

        #region Events

        public event EventHandler<EventArgs> DeviceOptionsChanged;

        #endregion


        #region Properties

        public DeviceOption SelectedOption
        {
            get => _selectedOption;
            set
            {
                _selectedOption = value;
                OnPropertyChanged("SelectedOption");
            }
        }

        public override string SubName
        {
            // Throws NullReferenceException if nothing has been selected yet.
            get { return SelectedOption.Name; }
        }

        #endregion


        #region Constructors

        public DeviceMultiOption(string name, string text)
            : base(name, text)
        {
            Panel = new DeviceOptionComboBox();
            Panel.DataContext = this;
            ((DeviceOptionComboBox)Panel).OptionComboBoxChanged += (o, e) => OptionChanged();
        }

        #endregion

        #region Public methods

        public override DeviceMainOption GetDeviceMainOption()
        {
            return ((DeviceOptionComboBox)Panel).GetDeviceMainOption();
        }

        public override int GetDeviceCurrentOptionIndex()
        {
            return ((DeviceOptionComboBox)Panel).GetDeviceCurrentOptionIndex();
        }

        public override void SetDeviceCurrentOptionIndex(int index)
        {
            // Throws if index is outside Options; OptionChanged relies on index 0 existing.
            SelectedOption = Options[index];
        }

        public override bool SetDeviceCurrentOption(DeviceOption deviceOption)
        {
            foreach (var option in Options)
            {
                if (ReferenceEquals(option, deviceOption))
                {
                    SelectedOption = option;
                    return true;
                }

                // A nested option that finds the target selects it internally, and this level then
                // selects that nested option, so every level on the path to the target ends up
                // selected.
                if (option.SetDeviceCurrentOption(deviceOption) == true)
                {
                    SelectedOption = option;
                    return true;
                }
            }
            return false;
        }

        public void OptionChanged()
        {
            if (SelectedOption == null)
                SetDeviceCurrentOptionIndex(0);

            DeviceMainOption deviceMainOption = GetDeviceMainOption();
            if (deviceMainOption != null)
                deviceMainOption.Init();

            if (deviceMainOption == null)
                return;
            // The selected main option's device is disconnected before its access state and view
            // are refreshed.
            deviceMainOption.GetDevice()?.Disconnect();
            deviceMainOption.SetDeviceAccess();
            deviceMainOption.Update();
            // Raised with a null sender and null args, so handlers can use neither.
            DeviceOptionsChanged?.Invoke(null, null);
        }
        #endregion

    }
}
