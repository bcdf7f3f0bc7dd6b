/*
 * Base for an IEC 103 ASDU entry. It exposes an ASDU type chosen from ListAsduId and an address
 * split into Fun and Inf bytes, with string twins for editing. ListAsduId must be set to a
 * non-empty list before AsduId is read; the subclasses set it in their constructors.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec103Asdu : NotifyPropertyChanged
    {
        private byte _asduId;

        public List<byte> ListAsduId { get; set; }

        public virtual byte AsduId
        {
            // A stored id that is not in ListAsduId reads as the list's first entry.
            get => ListAsduId.IndexOf(_asduId) >= 0 ? _asduId : ListAsduId.First();
            set => _asduId = value;
        }

        public virtual byte Fun { get; set; }

        public virtual string FunString
        {
            get => Fun.ToString();
            set
            {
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
            get => Inf.ToString();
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
            // Fun is the low byte and Inf the high byte: Fun 5 and Inf 2 give 5 + 2*256 = 517, and
            // setting 517 splits back into Inf 2 and Fun 5.
            get => (ushort)(Fun + Inf * 256);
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
