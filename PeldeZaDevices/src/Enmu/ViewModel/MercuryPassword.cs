/*
 * Holds a six-byte password and converts it to and from text made of six space-separated hex
 * bytes, so it can be edited through a bound string. Psw carries the raw bytes, and PswString
 * formats or parses them and raises change notification when set.
 */
using System;
using System.Linq;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary> Класс для представления пароля в Mercury
    /// </summary>
    public class MercuryPassword : NotifyPropertyChanged
    {
        /// <summary> Пароль
        /// </summary>
        public byte[] Psw { get; set; }
        /// <summary>Строчное представление Psw
        /// </summary>
        public string PswString
        {
            get
            {
                // Any length other than six shows this fixed zero text instead of the bytes.
                if (Psw.Length != 6)
                    return "0 0 0 0 0 0";

                // Each byte becomes two uppercase hex digits; for example, bytes 10 and 255 appear
                // as "0A FF".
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
                string val = value;
                // The setter always starts from six zero bytes. Tokens after the sixth are
                // ignored, missing tokens leave zeros, and a token that fails to parse is logged
                // and leaves that byte zero while parsing continues. For example, "1 FF" gives 01
                // FF 00 00 00 00.
                Psw = new byte[6];
                for (int i = 0; i < 6; i++)
                {
                    try
                    {
                        if (i < val.Split(' ').Length)
                            Psw[i] = Convert.ToByte(val.Split(' ')[i], 16);
                        else
                            break;
                    }
                    catch (Exception e)
                    {
                        AppServices.Log.Write(e);
                    }
                }
                OnPropertyChanged("PswString");
            }
        }

        /// <summary> конструктор по умолчанию
        /// </summary>
        public MercuryPassword() : this(new byte[6])
        {
        }

        /// <summary> конструктор по пароля
        /// </summary>
        public MercuryPassword(byte[] data)
        {
            // Null or wrong-length data gives an all-zero password; otherwise the bytes are copied
            // into a new array.
            if (data == null || data.Length != 6)
                Psw = new byte[6];
            else
                Psw = data.Take(6).ToArray();
        }

        /// <summary> получить значние
        /// </summary>
        public byte[] GetBytes()
        {
            // Returns the stored array itself, so changes made by the caller alter this password.
            return Psw;
        }
    }
}
