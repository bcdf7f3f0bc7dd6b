using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace PeldeZa.Devices
{
    /// <summary>
    /// One entry of the connection choice: a family (DeviceMultiOption, holding sub-options) or a
    /// way to reach it (DeviceMainOption, holding a controller). Panel is what the entry shows.
    /// </summary>
    public class DeviceOption : NotifyPropertyChanged
    {
        public string Name { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The name of the chosen entry; a plain option is its own choice.
        /// </summary>
        public virtual string SubName => Name;

        public UserControl Panel { get; set; }

        public IList<DeviceOption> Options { get; } = new ObservableCollection<DeviceOption>();

        public DeviceOption(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public virtual DeviceMainOption GetDeviceMainOption()
        {
            return null;
        }

        public virtual int GetDeviceCurrentOptionIndex()
        {
            return -1;
        }

        public virtual void SetDeviceCurrentOptionIndex(int index)
        {
        }

        /// <summary>
        /// True when deviceOption is this entry or lies below it; multi-options select the path.
        /// </summary>
        public virtual bool SetDeviceCurrentOption(DeviceOption deviceOption)
        {
            return ReferenceEquals(this, deviceOption);
        }

        public override string ToString() => Name;
    }
}
