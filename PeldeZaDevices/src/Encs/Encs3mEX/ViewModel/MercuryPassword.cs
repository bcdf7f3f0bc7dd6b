/*
 * Holds a six-byte password and exposes it as editable text made of six space-separated,
 * two-digit, uppercase hex bytes. For example, the bytes 10, 1, 255, 0, 0, 0 read as "0A 01 FF 00
 * 00 00".
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class MercuryPassword : NotifyPropertyChanged
    {
        public byte[] Password { get; set; }  // длина 6 байт

        public string PswString
        {
            get
            {
                // A password of any other length is shown as six single zeros instead of being
                // indexed.
                if (Password.Length != 6)
                {
                    return "0 0 0 0 0 0";
                }

                string res = String.Format("{0} {1} {2} {3} {4} {5}",
                             Convert.ToString(Password[0], 16).PadLeft(2, '0'),
                             Convert.ToString(Password[1], 16).PadLeft(2, '0'),
                             Convert.ToString(Password[2], 16).PadLeft(2, '0'),
                             Convert.ToString(Password[3], 16).PadLeft(2, '0'),
                             Convert.ToString(Password[4], 16).PadLeft(2, '0'),
                             Convert.ToString(Password[5], 16).PadLeft(2, '0')).ToUpper();

                return res;
            }

            set
            {
                // Parsing always starts from a new zeroed array. Up to six space-separated parts
                // are read as hex, missing parts leave zeros and extra parts are ignored. A part
                // that fails to parse is logged, and its byte stays zero.
                string[] parts;
                parts = value != null ? value.Split(new char[] { ' ' }) : new string[0];

                Password = new byte[6];
                for (int i = 0; i < 6; i++)
                {
                    try
                    {
                        if (i < parts.Length)
                        {
                            Password[i] = Convert.ToByte(parts[i], 16);
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        AppServices.Log.Write(ex);
                    }
                }

                OnPropertyChanged("PswString");
            }
        }

        public MercuryPassword() : this(new byte[6]) { }

        public MercuryPassword(byte[] data)
        {
            // Input that is null or not exactly six bytes gives a zeroed password. Otherwise a new
            // array with the same bytes is stored.
            if (data == null || data.Length != 6)
            {
                Password = new byte[6];
                return;
            }

            Password = data.Take(6).ToArray();
        }

        /// <summary>
        /// Returns the held array itself, so changing the result changes the password.
        /// </summary>
        public byte[] GetBytes() { return Password; }
    }
}
