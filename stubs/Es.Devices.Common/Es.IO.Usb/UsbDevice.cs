// Stand-in for Es.IO.Usb.UsbDevice of the maker's shared library (not shipped). No USB stack here:
// it opens the path it is given (a HID device node such as /dev/hidraw0, or any character device) and
// reads and writes that path as a stream.
using System;
using System.IO;

namespace Es.IO.Usb
{
    public class UsbDevice : IDisposable
    {
        private const int ReportSize = 4096;
        private FileStream _stream;
        // Writes go through a write-only stream of their own: the read thread sits in a read of
        // _stream, and a FileStream shared by a reader and a writer can send a short write twice.
        private FileStream _writer;
        // Reads in progress (the link's read thread waits in one). Close leaves their stream open
        // and the read closes it when it returns: a stream closed under a waiting read frees its
        // handle, and the read could go on in whatever the system opens next under that handle.
        private int _reads;
        private readonly object _gate = new object();

        /// <summary>Path of the device node to open.</summary>
        public string Path { get; set; }

        public bool IsOpen => _stream != null;

        public void Open()
        {
            if (_stream != null)
                return;
            // Both unbuffered (size 1), one for reading and one for writing: Mono's buffered FileStream,
            // on a device that cannot seek, writes the bytes it last read back to the device.
            _stream = new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _writer = new FileStream(Path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
        }

        public void Close()
        {
            FileStream stream, writer;
            lock (_gate)
            {
                stream = _reads == 0 ? _stream : null;
                // A stream left to its read is closed by that read alone: were the runtime to
                // finalize it too as the program ends, the handle would be closed twice.
                if (_reads > 0 && _stream != null)
                    GC.SuppressFinalize(_stream);
                writer = _writer;
                _stream = null;
                _writer = null;
            }
            writer?.Dispose();
            stream?.Dispose();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>Reads count bytes, fewer if the device ends first.</summary>
        public byte[] Read(int count)
        {
            var stream = BeginRead();
            var buffer = new byte[count];
            int done = 0;
            try
            {
                while (done < count)
                {
                    int n = stream.Read(buffer, done, count - done);
                    if (n <= 0)
                        break;
                    done += n;
                }
            }
            finally
            {
                EndRead(stream);
            }
            if (done < count)
                Array.Resize(ref buffer, done);
            return buffer;
        }

        /// <summary>Reads what one read of the device gives (one report of a HID node); empty at the end of a file.</summary>
        public byte[] ReadAll()
        {
            var buffer = new byte[ReportSize];
            var stream = BeginRead();
            int n;
            try
            {
                n = stream.Read(buffer, 0, buffer.Length);
            }
            finally
            {
                EndRead(stream);
            }
            Array.Resize(ref buffer, Math.Max(n, 0));
            return buffer;
        }

        public void Write(byte[] bytes)
        {
            var writer = _writer ?? throw new InvalidOperationException("The device is not open: " + Path);
            writer.Write(bytes, 0, bytes.Length);
            writer.Flush();
        }

        private FileStream BeginRead()
        {
            lock (_gate)
            {
                var stream = _stream ?? throw new InvalidOperationException("The device is not open: " + Path);
                _reads++;
                return stream;
            }
        }

        private void EndRead(FileStream stream)
        {
            bool closed;
            lock (_gate)
            {
                _reads--;
                closed = stream != _stream;
            }
            if (closed)
                stream.Dispose();
        }
    }
}
