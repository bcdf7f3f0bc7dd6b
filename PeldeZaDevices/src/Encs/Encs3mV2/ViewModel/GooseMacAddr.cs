/*
 * Holds a GOOSE destination MAC address as six bytes and converts it to and from colon-separated
 * hex text. Whether text may change all six bytes or only the last two is decided on each write by
 * an Encs3mV2Features check against the view model. When only the last two are allowed, the first
 * four stay at their default.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseMacAddr : MAC_adr
    {
        Encs3mV2ViewModel _viewModel;
        public override string MACstring
        {
            get
            {
                // Any byte length other than six shows the default address text instead of the
                // stored bytes.
                if (this.MAC.Length != 6)
                {
                    return "01:0C:CD:01:00:00";
                }
                return string.Format("{0}:{1}:{2}:{3}:{4}:{5}",
                    Convert.ToString(this.MAC[0], 16).PadLeft(2, '0'),
                    Convert.ToString(this.MAC[1], 16).PadLeft(2, '0'),
                    Convert.ToString(this.MAC[2], 16).PadLeft(2, '0'),
                    Convert.ToString(this.MAC[3], 16).PadLeft(2, '0'),
                    Convert.ToString(this.MAC[4], 16).PadLeft(2, '0'),
                    Convert.ToString(this.MAC[5], 16).PadLeft(2, '0')).ToUpper();
            }
            set
            {
                if (value != null)
                {
                    // Every write starts from the default bytes, so indexes that are skipped or
                    // fail to parse keep them.
                    MAC = new byte[] { 0x01, 0x0C, 0xCD, 0x01, 0x00, 0x00};
                    // Dash-separated input such as 01-0C-CD-01-00-05 is turned into the colon
                    // form; text that already contains a colon is left unchanged.
                    if (value.Split(':').Length == 1 && value.Split('-').Length > 1)
                    {
                        value = value.Replace('-', ':');
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        // Without the full-address feature only indexes 4 and 5 are parsed, by
                        // position. For example, AA:BB:CC:DD:00:2F yields 01:0C:CD:01:00:2F, while
                        // 00:2F has fewer than five parts, so parsing stops at index 4 and the
                        // default stays.
                        if (Encs3mV2Features.Device_GooseSubscriber_DstAddressMacIsFull(_viewModel) || (i >= 4))
                        {
                            try
                            {
                                if (i < value.Split(':').Length)
                                    MAC[i] = (Convert.ToByte(value.Split(':')[i], 16));
                                else break;
                            }
                            catch (Exception e)
                            {
                                // A part that is not valid hex is logged, its byte keeps the
                                // default, and the loop goes on to the next index.
                                AppServices.Log.Write(e);
                            }
                        }
                    }
                    OnPropertyChanged("MACstring");
                }
            }
        }

        public GooseMacAddr(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            // Starts from the same default bytes that the setter resets to.
            MAC = new byte[] { 0x01, 0x0C, 0xCD, 0x01, 0x00, 0x00 };
        }


    }
}
