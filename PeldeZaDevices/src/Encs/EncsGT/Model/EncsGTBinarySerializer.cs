/*
 * Base class for the versioned binary serializers of the GT model. The byte-array Deserialize and
 * Serialize ask the driver for a new serializer matching this instance's Version and run its
 * reader- or writer-based overload inside a using block. The per-call state in the protected
 * fields therefore lives on that new instance, not on the caller.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.EncsGT.Model
{
	public abstract class EncsGTBinarySerializer
	{
		protected List<byte> _bytes;
		protected EncsGTModel _model;
		protected ByteReader _reader;
		protected ByteWriter _writer;

		protected abstract EncsGTVersion Version { get; }

		public abstract EncsGTModel Deserialize(ByteReader reader);

		public abstract void Serialize(ByteWriter writer, EncsGTModel model);

		public virtual EncsGTModel Deserialize(byte[] bytes)
		{
			EncsGTBinarySerializer serializer = EncsGTDriver.CreateSerializer(Version);
			using (ByteReader reader = new ByteReader(bytes))
				return serializer.Deserialize(reader);
		}

		public virtual byte[] Serialize(EncsGTModel model)
		{
			EncsGTBinarySerializer serializer = EncsGTDriver.CreateSerializer(Version);
			using (ByteWriter writer = new ByteWriter())
			{
				serializer.Serialize(writer, model);
				return writer.GetBuffer();
			}
		}
	}
}
