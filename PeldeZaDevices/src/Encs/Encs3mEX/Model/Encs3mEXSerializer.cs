/*
 * Converts between raw bytes and an Encs3mEXModel. The byte-array entry points ask Encs3mEXDriver
 * for a serializer matching this class's Version, and pass it a ByteReader or ByteWriter. The
 * reader and writer overloads reset the shared fields and call the virtual DeserializeList or
 * SerializeList, which are empty here. On writing, output collects in _bytes and reaches the
 * writer in a single write at the end.
 */
using System.Collections.Generic;
using PeldeZa.Devices.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
    public abstract class Encs3mEXSerializer {
        protected enum GooseSubscriberId {
            GooseSubscriber = 1,
            GooseString = 2,
            ExternalParameter = 3
        }
        public byte[] DeserializeBytes;
        protected List<byte> _bytes;
        protected Encs3mEXModel _model;
        protected ByteReader _reader;
        protected ByteWriter _writer;
        protected abstract Encs3mEXVersion Version { get; }
        protected HeapClass _heapClass;

        public virtual Encs3mEXModel Deserialize(byte[] bytes) {
            // The work runs on the serializer returned for Version, not on this instance; it also
            // keeps the raw input in DeserializeBytes.
            var serializer = Encs3mEXDriver.CreateSerializer(Version);
            serializer.DeserializeBytes = bytes;
            using (var reader = new ByteReader(bytes)) {
                return serializer.Deserialize(reader);
            }
        }

        public virtual byte[] Serialize(Encs3mEXModel model) {
            var serializer = Encs3mEXDriver.CreateSerializer(Version);
            using (var writer = new ByteWriter()) {
                serializer.Serialize(writer, model);
                return writer.GetBuffer();
            }
        }

        public virtual Encs3mEXModel Deserialize(ByteReader reader) {
            _reader = reader;
            _model = new Encs3mEXModel();
            _heapClass = new HeapClass();
            DeserializeList();
            return _model;
        }

        public virtual void Serialize(ByteWriter writer, Encs3mEXModel model) {
            _writer = writer;
            _model = model;
            // Fresh buffers on each call keep output from an earlier call out of this one. The
            // model's heap is replaced as well, discarding what the caller's model held.
            _bytes  = new List<byte>();
            _heapClass = new HeapClass();
            _model.heap = new List<byte>();
            SerializeList();
            // This runs only after SerializeList returns, so anything SerializeList adds to _bytes
            // is written.
            _writer.Write(_bytes.ToArray());
        }

        public virtual void DeserializeList() {
        }

        public virtual void SerializeList() {
        }

        public void DebugByteReader(ByteReader reader, string name) {
        }

        public void DebugByteWriter(long address, string name) {
        }

        public void DebugByteReaderHeap(long startAdderss, long address, string name) {
        }
    }
}
