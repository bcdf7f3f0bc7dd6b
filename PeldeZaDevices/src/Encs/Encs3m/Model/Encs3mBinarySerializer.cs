using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    /// <summary>
    /// Класс-базовый класс для конвертрования настроек устройства ENCS3M/GT и ENCS3M из модели данных в бинарный буфер.
    /// и бинарного буфера данных в модель устройства ENCS3M/GT и ENCS3M
    /// </summary>
    public abstract class Encs3mBinarySerializer
    {
        protected System.Collections.Generic.List<byte> _bytes;

        protected Encs3mModel _model;
        protected ByteReader _reader;

        protected ByteWriter _writer;

        protected abstract Encs3mVersion Version { get; }

        /// <summary>
        /// Resolves a fresh serializer for this version through the driver and hands it the reader,
        /// so subclasses only implement the reader and writer overloads.
        /// </summary>
        public virtual Encs3mModel Deserialize(byte[] bytes)
        {
            var serializer = Encs3mDriver.CreateSerializer(this.Version);
            using (var reader = new ByteReader(bytes))
            {
                return serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// The writer is disposed after GetBuffer returns, so the returned array must not depend on
        /// the writer staying open.
        /// </summary>
        public virtual byte[] Serialize(Encs3mModel model)
        {
            var serializer = Encs3mDriver.CreateSerializer(this.Version);
            using (var writer = new ByteWriter())
            {
                serializer.Serialize(writer, model);
                return writer.GetBuffer();
            }
        }

        public abstract Encs3mModel Deserialize(ByteReader reader);

        public abstract void Serialize(ByteWriter writer, Encs3mModel model);
    }
}
