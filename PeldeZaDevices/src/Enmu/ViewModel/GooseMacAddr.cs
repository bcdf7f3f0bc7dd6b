/*
 * Holds a six-byte MAC address whose string form is two-digit uppercase hex pairs separated by
 * colons. Every constructor and the string setter set a fixed four-byte prefix, so only the last
 * two bytes come from input, whether given as bytes or as text. Invalid input falls back to the
 * prefix followed by two zero bytes.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseMacAddr : MAC_adr
    {
        public override string MACstring
        {
            get
            {
                if (MAC.Length != 6) return "01:0C:CD:01:00:00";

                // Each byte becomes two hex digits: 0x0A is "a", padded to "0a", then uppercased
                // to "0A".
                return ($"{Convert.ToString(MAC[0], 16).PadLeft(2, '0')}:" +
                    $"{Convert.ToString(MAC[1], 16).PadLeft(2, '0')}:" +
                    $"{Convert.ToString(MAC[2], 16).PadLeft(2, '0')}:" +
                    $"{Convert.ToString(MAC[3], 16).PadLeft(2, '0')}:" +
                    $"{Convert.ToString(MAC[4], 16).PadLeft(2, '0')}:" +
                    $"{Convert.ToString(MAC[5], 16).PadLeft(2, '0')}").ToUpper();
            }
            set
            {
                string macStr = value;
                MAC = new byte[] { 0x01, 0x0C, 0xCD, 0x01, 0x00, 0x00 };
                if (macStr.Split(':').Length == 1 && macStr.Split('-').Length > 1)
                {
                    macStr = macStr.Replace('-', ':');
                }
                // Only parts 4 and 5 are parsed, so "01:0C:CD:01:00:1F" ends with 0x00, 0x1F. With
                // fewer parts, or a part that is not hex or exceeds FF, that byte stays 0.
                for (int addr = 4; addr < 6; addr++)
                {
                    try
                    {
                        if (addr < macStr.Split(':').Length)
                        {
                            MAC[addr] = Convert.ToByte(macStr.Split(':')[addr], 16);
                        }
                        else
                            break;
                    }
                    catch (Exception ex)
                    {
                       AppServices.Log.Write(ex);
                    }
                }
                OnPropertyChanged(nameof(MACstring));
            }
        }

        public GooseMacAddr() : this(new byte[] { 0x01, 0x0C, 0xCD, 0x01, 0x00, 0x00 }) { }
        public GooseMacAddr(string str) : this(new byte[0])
        {
            MACstring = str;
        }
        /// <summary>
        /// Keeps only bytes 4 and 5 of the given array after the fixed prefix.
        /// </summary>
        public GooseMacAddr(byte[] data)
        {
            if (data == null || data.Length != 6)
            {
                MAC = new byte[] { 0x01, 0x0C, 0xCD, 0x01, 0x00, 0x00 };
                return;
            }
            MAC = new byte[] { 0x01, 0x0C, 0xCD, 0x01 };
            MAC = MAC.Concat(data.Skip(4).Take(2)).ToArray();
        }
    }
}
