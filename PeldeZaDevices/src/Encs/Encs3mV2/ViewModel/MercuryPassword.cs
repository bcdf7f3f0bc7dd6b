/*
 * Holds a six-byte password and converts it to and from space-separated hex text such as 01 02 0A
 * 00 00 FF.
 */
using EnsCommon;
using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class MercuryPassword : NotifyPropertyChanged
    {
        public byte[] Psw { get; set; }

        public string PswString
        {
            get
            {
                if (Psw.Length != 6)
                {
                    // Any length but six shows this fixed text of single zeros instead of the
                    // two-digit form.
                    return "0 0 0 0 0 0";
                }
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
                // A null value throws on Split. Otherwise the array is reset to six zeros, so
                // missing parts stay 0: "1A 2B" gives 1A 2B 00 00 00 00.
                string[] pswArray = value.Split(' ');
                Psw = new byte[6];
                for (int i = 0; i < 6; i++)
                {
                    try
                    {
                        if (i < pswArray.Length)
                            Psw[i] = (Convert.ToByte(pswArray[i], 16));
                        else break;
                    }
                    catch (Exception e)
                    {
                        // A part that is not valid hex is logged, its byte stays 0, and later
                        // parts are still read.
                        AppServices.Log.Write(e);
                    }
                }

                OnPropertyChanged("PswString");
            }
        }

        public MercuryPassword() : this(new byte[6])
        {
        }

        public MercuryPassword(byte[] data)
        {
            if ((data == null) || (data.Length != 6))
            {
                Psw = new byte[6];
            }
            else
            {
                // Only an array of exactly six bytes is taken, into a new array; null or any other
                // length gives six zeros.
                Psw = data.Take(6).ToArray();
            }
        }

        public byte[] GetBytes()
        {
            // Returns the Psw array itself, so changes made by the caller alter this password
            // without a PswString notification.
            return Psw;
        }

    }
}
