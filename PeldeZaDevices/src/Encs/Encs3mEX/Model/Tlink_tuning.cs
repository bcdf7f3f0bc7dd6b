using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Link-layer addressing for a channel, plus the lengths of its address fields.
    /// </summary>
    [DataContract]
    public class Tlink_tuning
    {

        /// <summary>
        /// Device and ASDU addresses are ushort, so each must fit in 0 to 65535.
        /// </summary>
        [DataMember]
        public ushort address_device { get; set; }//for 103 and 104

        /// <summary>
        /// Also a ushort, within the same range.
        /// </summary>
        [DataMember]
        public ushort ASDU_address { get; set; }//for 103 and 104

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public Ttuning tuning { get; set; } //for every channel 103 and 104

        #region ===--- VISUAL ---===
        /// <summary>длина В каналах OR =2^X-1</summary>
        [DataMember]
        public ushort Len_of_chanel_adress { get; set; }  //0-0,1-2bit,2-

        /// <summary>длина часть блока коммерческого ЭЧБР пакета &ORK_2^X-1 - используется при including addresses or capasities only</summary>
        [DataMember]
        public ushort Len_of_ASDU_adress { get; set; }

        /// <summary>
        /// Serialized under this name; it has no initializer, so it defaults to zero.
        /// </summary>
        [DataMember]
        public ushort Len_of_COT { get; set; }

        /// <summary>длина часть блока элемента – имеет значение, только если важен блок A&B B&C A&C</summary>
        [DataMember]
        public ushort Len_of_element_adress { get; set; } = 0;
        #endregion

    }
}
