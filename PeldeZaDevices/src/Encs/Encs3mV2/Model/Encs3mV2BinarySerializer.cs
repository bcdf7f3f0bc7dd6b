/*
 * Base for serializers that turn an Encs3mV2Model into bytes and back. Each version supplies the
 * abstract reader/writer overloads that do the format work. The byte-array overloads do not use
 * this instance's fields; they ask Encs3mV2Driver.CreateSerializer for a fresh serializer of the
 * same Version and hand it a ByteReader or ByteWriter.
 */
using System;
using System.Collections.Generic;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public abstract class Encs3mV2BinarySerializer
    {
        protected enum GooseSubscriberId
        {
            GooseSubscriber = 0x01,
            GooseString = 0x02,
            ExternalParameter = 0x03
        }

        public byte[] DeserializeBytes;

        protected HeapClass _heapClass;
        protected List<byte> _bytes;
        protected Encs3mV2Model _model;
        protected ByteReader _reader;
        protected ByteWriter _writer;

        protected abstract Encs3mV2Version Version { get; }

        public abstract Encs3mV2Model Deserialize(ByteReader reader);

        public abstract void Serialize(ByteWriter writer, Encs3mV2Model model);

        public virtual Encs3mV2Model Deserialize(byte[] bytes)
        {
            var deser = Encs3mV2Driver.CreateSerializer(Version);
            // The raw input is stored on the new serializer before reading, so its reader-based
            // Deserialize can reach the whole byte array.
            deser.DeserializeBytes = bytes;
            using (var reader = new ByteReader(bytes))
            {
                return deser.Deserialize(reader);
            }
        }

        public virtual byte[] Serialize(Encs3mV2Model model)
        {
            var ser = Encs3mV2Driver.CreateSerializer(Version);
            using (var writer = new ByteWriter())
            {
                ser.Serialize(writer, model);

                // The buffer is taken inside the using block, before the writer is disposed.
                return writer.GetBuffer();
            }
        }
    }
}
