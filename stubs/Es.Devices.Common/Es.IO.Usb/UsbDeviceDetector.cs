// Stand-in for Es.IO.Usb.UsbDeviceDetector of the maker's shared library (not shipped). The real one
// asks the system's USB stack for the maker's HID devices. No such device is here: this one lists
// the devices that the user setting ES_USB_DEVICES names (an environment variable), entries
// separated by ';', each "type,path" (type by name or number, path a device node such as
// /dev/hidraw0), e.g. "Encs3mEX,/dev/hidraw0". A device counts as connected while its path exists;
// while DevicesUpdated has handlers the list is checked every two seconds and the event is raised,
// on the subscriber's synchronization context, when it has changed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Es.IO.Usb
{
    public static class UsbDeviceDetector
    {
        public const string DevicesSetting = "ES_USB_DEVICES";

        private const int PollPeriod = 2000;

        private static readonly object Sync = new object();
        private static readonly List<KeyValuePair<EventHandler, SynchronizationContext>> Handlers =
            new List<KeyValuePair<EventHandler, SynchronizationContext>>();
        private static Timer _timer;
        private static string _lastList;

        /// <summary>The connected devices.</summary>
        public static IEnumerable<UsbDeviceInfo> Devices
        {
            get
            {
                var devices = new List<UsbDeviceInfo>();
                var setting = Environment.GetEnvironmentVariable(DevicesSetting) ?? string.Empty;
                foreach (var entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var fields = entry.Split(',').Select(x => x.Trim()).ToArray();
                    if (fields.Length < 2 || !Enum.TryParse(fields[0], true, out UsbDeviceType type))
                        continue;
                    if (File.Exists(fields[1]))
                        devices.Add(new UsbDeviceInfo(type, fields[1]));
                }
                return devices;
            }
        }

        public static event EventHandler DevicesUpdated
        {
            add
            {
                lock (Sync)
                {
                    Handlers.Add(new KeyValuePair<EventHandler, SynchronizationContext>(value, SynchronizationContext.Current));
                    if (_timer == null)
                    {
                        _lastList = ListText();
                        _timer = new Timer(Poll, null, PollPeriod, PollPeriod);
                    }
                }
            }
            remove
            {
                lock (Sync)
                {
                    var index = Handlers.FindIndex(x => x.Key == value);
                    if (index >= 0)
                        Handlers.RemoveAt(index);
                    if (Handlers.Count == 0 && _timer != null)
                    {
                        _timer.Dispose();
                        _timer = null;
                    }
                }
            }
        }

        private static string ListText()
        {
            return string.Join(";", Devices.Select(x => x.Type + "," + x.Path));
        }

        private static void Poll(object state)
        {
            KeyValuePair<EventHandler, SynchronizationContext>[] handlers;
            lock (Sync)
            {
                var list = ListText();
                if (list == _lastList)
                    return;
                _lastList = list;
                handlers = Handlers.ToArray();
            }
            foreach (var handler in handlers)
            {
                if (handler.Value != null)
                    handler.Value.Post(_ => handler.Key(null, EventArgs.Empty), null);
                else
                    handler.Key(null, EventArgs.Empty);
            }
        }
    }
}
