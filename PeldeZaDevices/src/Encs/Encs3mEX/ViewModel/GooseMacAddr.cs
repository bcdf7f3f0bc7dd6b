/*
 * Holds a GOOSE destination MAC address and converts it to and from colon-separated hex text. A
 * fixed default is used when the stored bytes or the input are incomplete. A feature check against
 * the view model decides whether the whole address can be edited or only its last two bytes.
 */
using System;
using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{

    public class GooseMacAddr : MAC_adr
    {
        private Encs3mEXViewModel _viewModel;
        public override string MACstring
        {
            get
            {
                // Any byte count other than six shows the default address instead.
                if (MAC.Length != 6)
                    return "01:0C:CD:01:00:00";

                return string.Format("{0}:{1}:{2}:{3}:{4}:{5}", Convert.ToString(MAC[0], 16).PadLeft(2, '0'), Convert.ToString(MAC[1], 16).PadLeft(2, '0'), Convert.ToString(MAC[2], 16).PadLeft(2, '0'), Convert.ToString(MAC[3], 16).PadLeft(2, '0'), Convert.ToString(MAC[4], 16).PadLeft(2, '0'), Convert.ToString(MAC[5], 16).PadLeft(2, '0')).ToUpper();
            }

            set
            {
                string newValue = value;

                if (newValue != null)
                {
                    // Parsing starts from the default, so skipped or unparsed positions keep their
                    // default bytes.
                    MAC = new byte[] {0x01,0x0C,0xCD,0x01,0x00,0x00};

                    // Dash-separated input is accepted by converting the dashes to colons.
                    if (newValue.Split(':').Length == 1 && newValue.Split('-').Length > 1)
                    {
                        newValue = newValue.Replace('-', ':');
                    }

                    for (int i = 0; i < 6; i++)
                    {
                        // Without the full-address feature, only fields 4 and 5 of the input are
                        // read. For example, "AA:BB" is too short and leaves the default, while
                        // six fields set only the last two bytes. A bad hex field is logged, and
                        // that byte keeps its default.
                        if (Encs3mEXFeatures.Device_GooseSubscriber_DstAddressMacIsFull(_viewModel) || i >= 4)
                        {
                            try
                            {
                                if (i < newValue.Split(':').Length)
                                    MAC[i] = Convert.ToByte(newValue.Split(':')[i], 16);
                                else
                                    break;
                            }
                            catch (Exception e)
                            {
                                AppServices.Log.Write(e);
                            }
                        }
                    }

                    OnPropertyChanged("MACstring");
                }
            }

        }

        public GooseMacAddr(Encs3mEXViewModel viewModel) : base()
        {
            _viewModel = viewModel;
            MAC = new byte[] {0x01,0x0C,0xCD,0x01,0x00,0x00};
        }
    }
}
