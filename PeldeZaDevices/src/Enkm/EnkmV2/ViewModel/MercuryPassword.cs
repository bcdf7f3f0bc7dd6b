/*
 * A six-byte password edited as six space-separated hexadecimal pairs. Psw holds the bytes and
 * PswString formats or parses them, raising a change notification on set. Both constructors leave
 * Psw as a six-byte array, but it can be replaced through its public setter.
 */
using EnsCommon;
using System;
using System.Linq;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class MercuryPassword : NotifyPropertyChanged
    {
        public byte[] Psw { get; set; }

        public string PswString
        {
            get
            {
                // Any other length gives fixed text. Six bytes {0x1A,0,0,0,0,0} give "1A 00 00 00
                // 00 00".
                if (Psw.Length != 6)
                    return "0 0 0 0 0 0";
                return string.Format("{0} {1} {2} {3} {4} {5}",
                    Convert.ToString(Psw[0], 16).PadLeft(2, '0'),
                    Convert.ToString(Psw[1], 16).PadLeft(2, '0'),
                    Convert.ToString(Psw[2], 16).PadLeft(2, '0'),
                    Convert.ToString(Psw[3], 16).PadLeft(2, '0'),
                    Convert.ToString(Psw[4], 16).PadLeft(2, '0'),
                    Convert.ToString(Psw[5], 16).PadLeft(2, '0')).ToUpper();
            }
            set
            {
                // Starts from a zeroed array and parses token i as hex. Missing tokens leave later
                // bytes zero, tokens past six are ignored, and a bad token is logged and leaves
                // its byte zero.
                string pswString = value;
                Psw = new byte[6];
                for (int i = 0; i < 6; i++)
                {
                    try
                    {
                        if (i < pswString.Split(' ').Length)
                            Psw[i] = Convert.ToByte(pswString.Split(' ')[i], 16);
                        else
                            break;
                    }
                    catch (Exception ex)
                    {
                        AppServices.Log.Write(ex);
                    }
                }
                OnPropertyChanged("PswString");
            }
        }
        public MercuryPassword() : this(new byte[6])
        {
        }

        /// <summary>
        /// Null or wrong-length data gives a zeroed array. Valid data is copied into a new array,
        /// so the caller's array is not shared.
        /// </summary>
        public MercuryPassword(byte[] data)
        {
            if (data == null || data.Length != 6)
            {
                Psw = new byte[6];
                return;
            }
            Psw = data.Take(6).ToArray();
        }
        /// <summary>
        /// Returns the stored array itself, so changes to it alter this password.
        /// </summary>
        public byte[] GetBytes()
        {
            return Psw;
        }
    }
}
