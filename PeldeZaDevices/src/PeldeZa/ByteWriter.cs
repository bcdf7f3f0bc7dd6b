/*
 * A BinaryWriter backed by a MemoryStream. The stream is either growable or is a fixed window over
 * a caller's array starting at index.
 */
using System.IO;
namespace PeldeZa
{
  public class ByteWriter : BinaryWriter
  {

    public ByteWriter() : base(new MemoryStream()) { }
    public ByteWriter(byte[] buffer) : base(new MemoryStream(buffer)) { }
    public ByteWriter(byte[] buffer, int index) : base(new MemoryStream(buffer, index, buffer.Length - index)) { }

    public byte[] GetBuffer()
    {
      // ToArray returns a copy of the whole stream contents, whatever the current write position.
      return ((MemoryStream) BaseStream).ToArray();
    }
  }
}
