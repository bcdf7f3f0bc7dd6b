using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Common
{
    /// <summary>
    /// Collects distinct heap records and gives each one its offset in 4-byte units.
    /// </summary>
    public class HeapClass
    {
        public List<HeapStructure> ListHeap { get; set; }

        /// <summary>
        /// Dlina zapisi v tablice heap(percent 4)
        /// </summary>
        public ushort Location { get; set; }

        public HeapClass()
        {
            ListHeap = new List<HeapStructure>();
            Location = 0;
        }

        /// <summary>
        /// Dobavit heap v spisok
        /// </summary>
        /// <param name="heapStructure"></param>
        /// <returns></returns>
        public ushort AddHeap(HeapStructure heapStructure)
        {
            //otnositelnaja lokacija v heap
            var location = Location;

            //proverjaem, est li nalogichnyj heap
            var checkHeap = Compare(heapStructure);

            if (checkHeap >= 0)
                //esli est - vozvraschaem index togo heapa
                return ListHeap[checkHeap].heapIndex;

            //Esli net - dobavljaem heap v spisok
            //Zapisyvaem v heap dlinu dannogo heapa
            heapStructure.heapIndex = (ushort) (location/4);
            ListHeap.Add(heapStructure);

            //uvelichivaem lokaciju v zavisimosti ot obwego urovnja dannyh heapa
            Location += (ushort) heapStructure.GetBytes().Length;
            return heapStructure.heapIndex;
        }

        /// <summary>
        /// Proverit, nalichie i otnositelnoe polozhenie najdennogo heapa v spiske
        /// </summary>
        /// <param name="heapStructure"></param>
        /// <returns></returns>
        public int Compare(HeapStructure heapStructure)
        {
            foreach (var list in ListHeap)
            {
                if (list.id == heapStructure.id && list.data.Count == heapStructure.data.Count &&
                    list.data.SequenceEqual(heapStructure.data))
                {
                    return ListHeap.IndexOf(list);
                }
            }
            return -1;
        }

        /// <summary>
        /// Get bytes
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            var result = new List<byte>();
            foreach (var heapStructure in ListHeap)
            {
                result.AddRange(heapStructure.GetBytes());
            }
            return result.ToArray();
        }

    }
}
