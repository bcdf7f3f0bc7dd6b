/*
 * Base model for one ASDU entry holding its type identifier, function (Fun) and information number
 * (Inf). These are exposed as bytes, as decimal strings for editing, and as a packed 16-bit
 * Address. Subclasses supply ListAsduId, which must hold at least one value before AsduId is read.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Iec103Asdu : NotifyPropertyChanged
    {
        private byte _asduId;

        /// <summary>
        /// Допустимые идентификаторы Asdu
        /// </summary>     
        public List<byte> ListAsduId { get; set; }

        /// <summary>
        /// Идентификатор Asdu
        /// </summary>        
        public virtual byte AsduId
        {
            get
            {
                // An identifier outside ListAsduId stays stored but reads back as the list's first
                // entry. An empty list makes First throw InvalidOperationException.
                if (ListAsduId.IndexOf(_asduId) >= 0)
                    return _asduId;
                else return ListAsduId.First();
            }
            set
            {
                // Stores any byte unchecked and raises no notification, so the stored value may
                // differ from what the getter returns.
                _asduId = value;
            }
        }

        /// <summary>
        /// Функция ASDU
        /// </summary>
        public virtual byte Fun { get; set; }

        /// <summary>
        /// Функция ASDU строкой
        /// </summary>
        public virtual string FunString
        {
            get
            {
                return Fun.ToString();
            }
            set
            {
                // The text goes through InputValueValidator with the current Fun passed along;
                // then both Fun and FunString are announced.
                Fun = InputValueValidator.ConvertToByteValid(value, Fun);
                UpdateFun();
            }
        }

        /// <summary>
        /// Оповещает об изменении функции
        /// </summary>
        public void UpdateFun()
        {
            OnPropertyChanged("Fun");
            OnPropertyChanged("FunString");
        }

        /// <summary>
        /// Номер информации
        /// </summary>
        public virtual byte Inf { get; set; }

        /// <summary>
        /// Номер информации строкой
        /// </summary>
        public virtual string InfString
        {
            get
            {
                return Inf.ToString();
            }
            set
            {
                Inf = InputValueValidator.ConvertToByteValid(value, Inf);
                UpdateInf();
            }
        }

        /// <summary>
        /// Оповещает об изменении номера информации
        /// </summary>
        public void UpdateInf()
        {
            OnPropertyChanged("Inf");
            OnPropertyChanged("InfString");
        }

        public ushort Address
        {
            get
            {
                // Fun is the low byte and Inf the high byte: Fun 5 and Inf 2 give 5 + 2 * 256 =
                // 517 (0x0205).
                return (ushort)(Fun + Inf * 256);
            }
            set
            {               
                // Splits the value back the same way, so 0x0205 gives Inf 2 and Fun 5. Unlike the
                // string setters, this raises no change notifications.
                Inf = (byte)((value >> 8) & 0xFF);
                Fun = (byte)(value & 0xFF);
            }
        }

        /// <summary>
        /// Копирует
        /// </summary>
        /// <param name="asdu">копия</param>
        public void Copy(Iec103Asdu asdu)
        {
            // Reading asdu.AsduId already maps an unknown identifier to the source's first allowed
            // value; this object's getter then checks it against its own list.
            AsduId = asdu.AsduId;
            Fun = asdu.Fun;
            Inf = asdu.Inf;
            // Rewrites Fun and Inf with the same bytes unpacked from asdu's Address; nothing in
            // Copy raises change notifications.
            Address = asdu.Address;
        }
    }
}
