/*
 * Serialises one signal as a byte record: four header bytes (record length 5, class 100, signal
 * number, id), then the payload and a terminating zero. The record is padded with zeros to a
 * multiple of four bytes.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enmu
{
    public class HeapIec103Structure : HeapStructure
    {
        private byte _num;

        public HeapIec103Structure(byte _id, byte num) : base(_id)
        {
            id = _id;
            _num = num;
            data = new List<byte>();
        }

        public override byte[] GetBytes()
        {
            var dataRes = new List<byte>();
            dataRes.Add(5);          // длинна сигнала - 5 байт (понадобится для передачи на стенд) 
            dataRes.Add(100);         // тип класса передаваемого параметра   
            dataRes.Add(_num);         // номер сигнала        
            dataRes.Add(id);
            dataRes.AddRange(data);
            // The zero is added only when the payload is empty or does not already end in 0. For
            // example, 3 non-zero-ending bytes give 4 + 3 + 1 = 8 bytes and no padding.
            if (data.Count==0 || data.Last()!=0)
                dataRes.Add(0);
            if (dataRes.Count % 4>0)
                dataRes.AddRangeMask(4-(dataRes.Count%4), 0);
            return dataRes.ToArray();
        }
    }
}
