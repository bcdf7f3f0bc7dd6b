/*
 * Holds a six-byte password and converts it to and from the space-separated hex text that the
 * editor binds to; GetBytes hands back the stored array.
 */
using System;
using System.Linq;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2MercuryPassword : NotifyPropertyChanged
    {
        public byte[] Psw { get; set; }

        public string PswString
        {
            get
            {
                // Any stored length other than six is shown as six zeros.
                if (Psw.Length != 6)
                    return "0 0 0 0 0 0";

                // Each byte is shown as two upper-case hex digits: bytes 1, 171, 0, 0, 0, 0 give
                // 01 AB 00 00 00 00.
                return ($"{Convert.ToString(Psw[0], 16).PadLeft(2, '0')} " +
                    $"{Convert.ToString(Psw[1], 16).PadLeft(2, '0')} " +
                    $"{Convert.ToString(Psw[2], 16).PadLeft(2, '0')} " +
                    $"{Convert.ToString(Psw[3], 16).PadLeft(2, '0')} " +
                    $"{Convert.ToString(Psw[4], 16).PadLeft(2, '0')} " +
                    $"{Convert.ToString(Psw[5], 16).PadLeft(2, '0')}").ToUpper();
            }
            set
            {

                var data = value;
                // Parsing starts from six zero bytes. Tokens that fail to parse stay 0, missing
                // tokens leave the rest at 0 and tokens after the sixth are ignored, so "1 ff"
                // gives 01 FF 00 00 00 00.
                Psw = new byte[6];
                for (var i = 0; i < 6; i++)
                {
                    try
                    {
                        if (i < data.Split(' ').Length)
                        {
                            Psw[i] = Convert.ToByte(data.Split(' ')[i], 16);
                        }
                        else
                        {
                            break;
                        }

                    }
                    catch
                    {
                    }

                }
                OnPropertyChanged(nameof(PswString));
            }
        }

        public EnkmV2MercuryPassword()
        {
            Psw = new byte[6];
        }

        /// <summary>
        /// Input that is null or not exactly six bytes gives all zeros; otherwise the bytes are
        /// copied into a new array.
        /// </summary>
        public EnkmV2MercuryPassword(byte[] data)
        {
            if (data == null || data.Length != 6)
            {
                Psw = new byte[6];
                return;
            }

            Psw = data.Take(6).ToArray();
        }

        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public byte[] GetBytes()
        {
            return Psw;
        }
    }
}
