/*
 * Holds an IEC 60870-5-103 ASDU's type id, its Fun and its Inf. Text-bound forms of Fun and Inf
 * pass input through the validator and raise change notices. Address packs Fun and Inf into one
 * 16-bit value.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Iec103Asdu : NotifyPropertyChanged
    {
        public List<byte> ListAsduId { get; set; }

        private byte _asduId;
        public virtual byte AsduId
        {
            get
            {
                // The stored id is returned only if it appears in ListAsduId; otherwise the first
                // entry is returned. ListAsduId must be assigned and non-empty before this is
                // read, because First throws on an empty list.
                if (ListAsduId.IndexOf(_asduId) >= 0) return _asduId;
                return ListAsduId.First();
            }
            set
            {
                _asduId = value;
            }
        }

        public virtual byte Fun
        {
            get; set;
        }
        public virtual string FunString
        {
            get
            {
                return Fun.ToString();
            }
            set
            {
                // The current Fun is passed as the validator's second argument.
                Fun = InputValueValidator.ConvertToByteValid(value, Fun);
                UpdateFun();
            }
        }

        public void UpdateFun()
        {
            OnPropertyChanged("Fun");
            OnPropertyChanged("FunString");
        }

        public virtual byte Inf { get; set; }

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
        public void UpdateInf()
        {
            OnPropertyChanged("Inf");
            OnPropertyChanged("InfString");
        }

        public ushort Address
        {
            get
            {
                // Fun is the low byte and Inf the high byte. For example, Fun 5 and Inf 2 give 5 +
                // 512 = 517, and the setter splits 517 back into the same pair.
                return (ushort)(Fun + (Inf << 8));
            }
            set
            {
                Inf = (byte)((value >> 8) & 0xFF);
                Fun = (byte)(value & 0xFF);
            }
        }

        public void Copy(Iec103Asdu asdu)
        {
            AsduId = asdu.AsduId;
            Fun = asdu.Fun;
            Inf = asdu.Inf;
            Address = asdu.Address;
        }
    }
}
