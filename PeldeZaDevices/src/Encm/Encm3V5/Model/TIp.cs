/*
 * Address-conversion records, plus a conversion table of mask-and-description entries; the
 * mask-entry class and the table class set their defaults in their constructors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class Tconvert_adress_SP
    {
        [DataMember]
        public ushort lokal_adr { get; set; }
        [DataMember]
        public byte select_type { get; set; }                            //тип выбора комад (0-без выбора  1-операт выбор 2-входная логика)
        [DataMember]
        public ushort adress_TU { get; set; }
        [DataMember]
        public uint ustavka_to_device { get; set; }                      //установочная для CCH
    }
    [DataContract]
    public class Tconvert_adress_TU
    {
        [DataMember]
        public ushort lokal_adr { get; set; }
        [DataMember]
        public ushort adress_TU { get; set; }
    }

    [DataContract]
    public class Tconvert_adress_mask_descr
    {
        [DataMember]
        public ushort adress { get; set; }
        [DataMember]
        public List<byte> mask { get; set; }
        [DataMember]
        public Ttc_description description { get; set; }
        public Tconvert_adress_mask_descr()
        {
            // 0xffff is the largest ushort value. DataContractSerializer does not run constructors
            // when it reads an object, so deserialized entries take their values from the data
            // only.
            adress = 0xffff;
            // Sixteen entries, each set to 1, one byte per entry.
            mask = new List<byte>()
            {   1,1,1,1,1,1,1,1,
                1,1,1,1,1,1,1,1       };
        }

    }


    [DataContract]
    public class Tconvert_table_TC
    {
        [DataMember]
        public List<Tconvert_adress_mask_descr> convert_adress_mask { get; set; }//таблица поддержки многобитовых телесигналов
        public Tconvert_table_TC()
        {
            // Starts as an empty list, so entries can be added to a new table without a null
            // check.
            convert_adress_mask = new List<Tconvert_adress_mask_descr>();
        }
    }
}
