/*
 * Models one IEC 60870-5-103 ASDU address for binding. It holds an ASDU type limited to
 * ListAsduId, plus a function code and an information number as bytes. Their string twins validate
 * user text and raise change notifications. A 16-bit Address packs the two bytes.
 */
using PeldeZa.Encs.Common;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec103Asdu : NotifyPropertyChanged
    {
        public List<byte> ListAsduId { get; set; }

        private byte _asduId;
        public virtual byte AsduId 
        { 
            get 
            {
                // A stored id outside ListAsduId reads as the list's first entry. ListAsduId must
                // therefore be set and non-empty before reading, as the subclasses ensure in their
                // constructors, because First throws on an empty list. The setter raises no
                // notification.
                if (ListAsduId.IndexOf(_asduId) >= 0)
                {
                    return _asduId;
                }
                else
                {
                    return ListAsduId.First();
                }
            }
            set 
            {
                _asduId = value;
            }
        }

        public virtual byte FunctionCode { get; set; }
        public virtual string FunString 
        { 
            get 
            {
                return FunctionCode.ToString();
            }
            set 
            {
                // The converted byte is stored first, and then UpdateFun raises both FunctionCode
                // and FunString so that either binding refreshes.
                FunctionCode = InputValueValidator.ConvertToByteValid(value, FunctionCode);
                UpdateFun();
            }
        }

        /// <summary>
        /// Обновить все отображения ASDU Fun.
        /// </summary>
        public void UpdateFun()
        {
            OnPropertyChanged("FunctionCode");
            OnPropertyChanged("FunString");
        }

        public virtual byte InformationNumber { get; set; }
        public virtual string InfString
        {
            get 
            {
                return InformationNumber.ToString();
            }
            set 
            {
                InformationNumber = InputValueValidator.ConvertToByteValid(value, InformationNumber);
                UpdateInf();
            }
        }

        /// <summary>
        /// Обновить все отображения ASDU Inf.
        /// </summary>
        public void UpdateInf()
        {
            OnPropertyChanged("InformationNumber");
            OnPropertyChanged("InfString");
        }

        public ushort Address
        {
            get
            {
                // FunctionCode is the low byte and InformationNumber the high byte. Fun 10 and Inf
                // 3 give 10 + 256 × 3 = 778, and setting 778 splits back into Inf 3 and Fun 10.
                return (ushort)(FunctionCode + 256 * InformationNumber);
            }
            set
            {
                InformationNumber = (byte)((value >> 8) & 0xFF);
                FunctionCode = (byte)(value & 0xFF);
            }
        }
        /// <summary>
        /// Скопировать ASDU.
        /// </summary>
        /// <param name="asdu">ASDU.</param>
        public void Copy(Iec103Asdu asdu)
        {
            // Copies the source's resolved AsduId. In this class, the byte setters used here raise
            // no notifications.
            AsduId = asdu.AsduId;
            FunctionCode = asdu.FunctionCode;
            InformationNumber = asdu.InformationNumber;
            Address = asdu.Address;
        }
    }
}
