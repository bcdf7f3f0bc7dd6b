/*
 * Abstract base for turning an EnkmV2Model into its binary image and back. The byte-array
 * overloads get a serializer for this instance's Version from EnkmV2Driver.CreateSerializer. They
 * wrap the array in a ByteReader, or create an empty ByteWriter, and pass it to the abstract
 * reader/writer overloads that subclasses implement.
 */
using Connection;
using Belvovex.Common;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    public abstract class EnkmV2BinarySerializer
    {
        protected List<byte> _bytes;
        protected EnkmV2Model _model;
        protected ByteReader _reader;
        protected ByteWriter _writer;

        protected abstract EnkmV2Version Version { get; }
        public abstract EnkmV2Model Deserialize(ByteReader reader);
        public abstract void Serialize(ByteWriter writer, EnkmV2Model model);
        

        public virtual EnkmV2Model Deserialize(byte[] bytes)
        {
            EnkmV2BinarySerializer serializer = EnkmV2Driver.CreateSerializer(Version);

            using (ByteReader reader = new ByteReader(bytes))
            {
                return serializer.Deserialize(reader);
            }
        }

        public virtual byte[] Serialize(EnkmV2Model model)
        {
            EnkmV2BinarySerializer serializer = EnkmV2Driver.CreateSerializer(Version);

            using (ByteWriter writer = new ByteWriter())
            {
                serializer.Serialize(writer, model);
                // GetBuffer runs inside the using block, before the writer is disposed.
                return writer.GetBuffer();
            }
        }
    }
}
