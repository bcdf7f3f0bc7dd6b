using System.IO;
namespace PeldeZa
{
  public class ByteWriter : BinaryWriter
  {

    public ByteWriter() : base(new MemoryStream()) { }
    /// <summary>
    /// Fixed size over the caller's array, so writing past its end throws.
    /// </summary>
    public ByteWriter(byte[] buffer) : base(new MemoryStream(buffer)) { }
    public ByteWriter(byte[] buffer, int index) : base(new MemoryStream(buffer, index, buffer.Length - index)) { }

    public byte[] GetBuffer()
    {
      var bytes = ((MemoryStream) BaseStream).GetBuffer();
      // The stream's buffer includes unused capacity. Trimming to Length means 5 bytes written
      // into a 256-byte capacity return 5 bytes.
      System.Array.Resize(ref bytes, (int) BaseStream.Length);
      return bytes;
    }
  }
}
