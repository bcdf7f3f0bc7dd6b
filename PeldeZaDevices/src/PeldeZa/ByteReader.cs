/*
 * A BinaryReader over a byte array, reading either from the start or from index to the end of the
 * array.
 */
using System.IO;
namespace PeldeZa
{
  public class ByteReader : BinaryReader
  {
    public ByteReader(byte[] buffer) : base(new MemoryStream(buffer)) { }
    public ByteReader(byte[] buffer, int index) : base(new MemoryStream(buffer, index, buffer.Length - index)) { }
  }
}
