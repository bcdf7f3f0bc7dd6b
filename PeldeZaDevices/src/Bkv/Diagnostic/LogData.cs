using System.Collections.Generic;
using PeldeZa.Devices.Bkv.ViewModel;

namespace PeldeZa.Devices.Bkv.Diagnostic
{
    /// <summary>
    /// The unit's journal, read chunk by chunk with LOG_COMMAND. A request carries one byte: 0
    /// opens the reading, 1 asks for the next chunk. A reply starts with one byte: 0 confirms the
    /// opening, 1 is followed by a chunk of the journal, 2 ends it; any other reply is an error.
    /// </summary>
    public class LogData
    {
        private const byte Start = 0;
        private const byte Chunk = 1;
        private const byte End = 2;

        private BkvViewModel _viewModel;
        private bool _started;

        /// <summary>
        /// The journal bytes received so far, in order.
        /// </summary>
        public List<byte> Data { get; } = new List<byte>();

        public bool isError { get; private set; }
        public bool isFinish { get; private set; }

        /// <summary>
        /// Starts a new reading for the unit whose settings the view model holds.
        /// </summary>
        public void SetViewModel(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
            _started = false;
            isError = false;
            isFinish = false;
            Data.Clear();
        }

        public List<byte> GetNextRequestData()
        {
            return new List<byte> { _started ? Chunk : Start };
        }

        public void ParseData(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                isError = true;
                return;
            }
            switch (data[0])
            {
                case Start:
                    _started = true;
                    break;
                case Chunk:
                    _started = true;
                    for (int i = 1; i < data.Length; i++)
                        Data.Add(data[i]);
                    break;
                case End:
                    isFinish = true;
                    break;
                default:
                    isError = true;
                    break;
            }
        }
    }
}
