using System.Collections.Generic;
using PeldeZa.Devices.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Base of the binary settings layouts. Deserialize and Serialize run on a fresh serializer of
    /// the same version, so every call starts with an empty heap; the sections are read and
    /// written by DeserializeList and SerializeList of the version classes.
    /// </summary>
    public abstract class Encm3V5BinarySerializer
    {
        protected Encm3V5Model _model;
        protected ByteReader _reader;
        protected List<byte> _bytes;
        protected HeapClass _heapClass;

        protected abstract Encm3V5Version Version { get; }

        /// <summary>
        /// Смещение кучи в образе настроек
        /// </summary>
        protected virtual int HeapOffset => 0;

        public virtual Encm3V5Model Deserialize(byte[] bytes)
        {
            var serializer = Encm3V5Driver.CreateSerializer(Version);
            using (var reader = new ByteReader(bytes))
            {
                return serializer.Deserialize(reader);
            }
        }

        public virtual Encm3V5Model Deserialize(ByteReader reader)
        {
            _reader = reader;
            _model = new Encm3V5Model();
            _heapClass = new HeapClass();
            DeserializeList();
            return _model;
        }

        public virtual byte[] Serialize(Encm3V5Model model)
        {
            var serializer = Encm3V5Driver.CreateSerializer(Version);
            return serializer.SerializeModel(model);
        }

        protected virtual byte[] SerializeModel(Encm3V5Model model)
        {
            _model = model;
            _bytes = new List<byte>();
            _heapClass = new HeapClass();
            SerializeList();
            return _bytes.ToArray();
        }

        public virtual void DeserializeList()
        {
        }

        public virtual void SerializeList()
        {
        }
    }
}
