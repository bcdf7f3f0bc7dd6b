/*
 * Defines JSON data-contract types for a device: a name/value property pair and a device model
 * carrying version, date, modification, type name, serial number and two device-information
 * objects. SetDeviceInformation stores a new object rebuilt from the data members of the one
 * passed in, not the caller's instance.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

#pragma warning disable 0649
namespace PeldeZa.Devices
{
    [DataContract]
    public class DeviceProperty
    {
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string value { get; set; }
        /// <summary>
        /// DataContract serializers do not call this constructor when deserializing; they fill name
        /// and value directly.
        /// </summary>
        public DeviceProperty(string n, string v)
        {
            name = n;
            value = v;
        }
    }

    [DataContract]
    public class DeviceModel
    {
        [DataMember]
        public virtual string ConfiguratorVersion { get; set; }
        [DataMember]
        public virtual string Date { get; set; }
        [DataMember]
        public virtual string Modification { get; set; }
        [DataMember]
        public virtual DeviceInfo deviceInfo { get; set; }
        [DataMember]
        public virtual DeviceInformation deviceInformation { get; set; }
        [DataMember]
        public virtual string TypeName { get; set; }
        [DataMember]
        public virtual uint SerialNumber { get; set; }

        /// <summary>
        /// Задает информацию об устройстве, чаще всего эта информация считывается с устройства
        /// </summary>
        public virtual void SetDeviceInformation(DeviceInformation info)
        {
            var stream = new MemoryStream();
            // A JSON round trip in memory produces the copy that is stored.
            var ser = new DataContractJsonSerializer(typeof(DeviceInformation));

            ser.WriteObject(stream, info);

            // Rewinds to the start, since ReadObject otherwise begins at the end of the written
            // data.
            stream.Position = 0;
            deviceInformation = (DeviceInformation)ser.ReadObject(stream);
        }

        /// <summary>
        /// Возвращает массив байт из которого можно обратно создать сохраняемый объект
        /// </summary>
        public virtual byte[] GetBytes()
        {
            // Virtual, so derived models can override this.
            return new byte[1] { 0 };
        }

        /// <summary>
        /// Возвращает длину массива байт описывающих данный объект
        /// </summary>
        public virtual uint GetBytesLength()
        {
            return 100000;
        }
    }
}
