/*
 * Holds the MAC address used by Goose devices, formatted as six colon-separated uppercase hex
 * bytes. When the full-address feature is off, only the last two bytes can be changed; the first
 * four keep the fixed prefix set in the constructor.
 */
using System;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GooseMacAddr : MAC_adr
    {
        Encm3V5ViewModel _viewModel;

        public override string MACstring
        {
            get
            {
                // Any array that is not exactly six bytes is shown as the default address.
                if (MAC.Length != 6)
                    return "01:0C:CD:01:00:00";

                return
                    ($"{Convert.ToString(MAC[0], 16).PadLeft(2, '0')}:"
                    + $"{Convert.ToString(MAC[1], 16).PadLeft(2, '0')}:"
                    + $"{Convert.ToString(MAC[2], 16).PadLeft(2, '0')}:"
                    + $"{Convert.ToString(MAC[3], 16).PadLeft(2, '0')}:"
                    + $"{Convert.ToString(MAC[4], 16).PadLeft(2, '0')}:"
                    + $"{Convert.ToString(MAC[5], 16).PadLeft(2, '0')}")
                    .ToUpper();
            }

            set
            {
                var macText = value;
                if (macText != null)
                {
                    // Every assignment starts from the default bytes, so parts that are missing or
                    // unparsable fall back to them.
                    MAC = new byte[] { 0x01, 0x0C, 0xCD, 0x01, 0x00, 0x00 };

                    // Input separated by '-' with no ':' is normalised to ':' before splitting.
                    if (macText.Split(':').Length == 1 && macText.Split('-').Length > 1)
                        macText = macText.Replace('-', ':');

                    for (int i = 0; i < 6; i++)
                    {
                        // Without the full-address feature, only indexes 4 and 5 are written. For
                        // example, "AA:BB:CC:DD:EE:FF" then changes only the last two bytes, to EE
                        // and FF.
                        if (Encm3V5Features.Device_GooseSubscriber_DstAddressMacIsFull(_viewModel) || i >= 4)
                        {
                            try
                            {
                                if (i < macText.Split(':').Length)
                                    MAC[i] = Convert.ToByte(macText.Split(':')[i], 16);
                                else
                                    break;
                            }
                            catch (Exception e)
                            {
                                // A part that is not valid hex is logged, and that byte keeps its
                                // default value.
                                AppServices.Log.Write(e);
                            }

                        }
                    }
                    // A notification is raised only when a non-null value is assigned; a null
                    // value is ignored.
                    OnPropertyChanged("MACstring");
                }
            }
        }
        public GooseMacAddr(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            MAC = new byte[] { 0x01, 0x0C, 0xCD, 0x01, 0x00, 0x00 };
        }
    }
}
