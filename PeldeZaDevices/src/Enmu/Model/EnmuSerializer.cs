/*
 * Base for version-specific converters between an EnmuModel and bytes. The byte-array overloads
 * ask EnmuDriver for a new serializer matching Version and hand the work to its reader or writer
 * overload. That overload resets the shared fields and then calls DeserializeList or
 * SerializeList. Subclasses override those two to do the real field work, since the base ones are
 * empty.
 */
using PeldeZa.Devices.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace PeldeZa.Devices.Enmu.Model
{
    public abstract class EnmuSerializer
    {
        #region Поля

        protected enum GooseSubscriberId
        {
            GooseSubscriber = 1,
            GooseString = 2,
            ExternalParameter = 3
        }

        protected List<byte> _bytes;
        protected EnmuModel _model;
        protected ByteReader _reader;
        protected ByteWriter _writer;
        protected HeapClass _heapClass;
        public byte[] DeserializeBytes;
        protected abstract EnmuVersion Version { get; }

        #endregion

        #region Методы

        public virtual EnmuModel Deserialize(byte[] bytes)
        {
            // A fresh instance per call means this object's fields are never overwritten by the
            // run.
            var serializer = EnmuDriver.CreateSerializer(Version);
            serializer.DeserializeBytes = bytes;
            using (var reader = new ByteReader(bytes))
            {
                return serializer.Deserialize(reader);
            }
        }

        public virtual byte[] Serialize(EnmuModel model)
        {
            var serializer = EnmuDriver.CreateSerializer(Version);
            using (var writer = new ByteWriter())
            {
                serializer.Serialize(writer, model);
                // GetBuffer is called only after the delegated Serialize has written its collected
                // bytes.
                return writer.GetBuffer();
            }
        }

        /// <summary>
        /// Десериализация данных с устройства
        /// </summary>
        /// <param name="reader">Ридер</param>
        /// <returns>Устройство</returns>
        public virtual EnmuModel Deserialize(ByteReader reader)
        {
            _reader = reader;
            _model = new EnmuModel();
            _heapClass = new HeapClass();
            DeserializeList();
            return _model;
        }

        /// <summary>
        /// Сериализация данных в устройство
        /// </summary>
        /// <param name="writer">Райтер</param>
        /// <param name="model">Устройство</param>
        public virtual void Serialize(ByteWriter writer, EnmuModel model)
        {
            _writer = writer;
            _model = model;
            // Fresh buffers per call stop data from an earlier run leaking in, and the caller's
            // model.heap is replaced too.
            _bytes = new List<byte>();
            _heapClass = new HeapClass();
            _model.heap = new List<byte>();
            SerializeList();
            // Whatever SerializeList added to _bytes reaches the writer here as one block.
            _writer.Write(_bytes.ToArray());
        }

        public virtual void DeserializeList()
        {
        }

        public virtual void SerializeList()
        {
        }

        #endregion
    }
}
