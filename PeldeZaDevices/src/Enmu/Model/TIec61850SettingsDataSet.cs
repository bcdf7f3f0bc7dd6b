using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    //Набор данных
    [DataContract]
    public class TIec61850SettingsDataSet
    {
        
        /// <summary>
        /// Whether this data set is active.
        /// </summary>
        [DataMember]
        public bool Enable { get; set; }

        //Логический узел
        //Сведения о местоположении логического узла LLN0
        [DataMember]
        public byte Ld { get; set; }
        /// <summary>
        /// Ld, Ln and Ln_i are indices, kept as bytes.
        /// </summary>
        [DataMember]
        public byte Ln { get; set; }
        [DataMember]
        public byte Ln_i { get; set; }
        //Имя набора данных
        [DataMember]
        public string Name { get; set; }
        //Переменные из МЭК61850
        [DataMember]
        public List<TIec61850SettingsDataSetParameter> Parameters { get; set; } 
    }

    //Переменная из МЭК61850
    [DataContract]
    public class TIec61850SettingsDataSetParameter
    {
        /// <summary>
        /// Logical device index for this variable. Path gives its location within that device.
        /// </summary>
        [DataMember]
        public ushort Ld { get; set; }
        [DataMember]
        public string Path { get; set; }
    }
}
