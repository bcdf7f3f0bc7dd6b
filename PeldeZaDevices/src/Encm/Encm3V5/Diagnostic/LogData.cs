using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.Diagnostic
{
    /// <summary>
    /// Журнал событий (ReadLog): запрос - номер первой записи (2 байта); ответ - записи по 16 байт
    /// (секунды с 1970 года 4, миллисекунды 2, код 2, данные 8). An empty answer ends the journal,
    /// an answer that is not whole records is an error.
    /// </summary>
    public class LogData : NotifyPropertyChanged
    {
        public const int RecordLength = 16;

        private Encm3V5ViewModel _viewModel;
        private ushort _nextIndex;

        public ObservableCollection<Encm3V5LogRecord> Records { get; } = new ObservableCollection<Encm3V5LogRecord>();

        public bool isError { get; private set; }
        public bool isFinish { get; private set; }

        /// <summary>
        /// Начать чтение журнала заново
        /// </summary>
        public void SetViewModel(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            _nextIndex = 0;
            isError = false;
            isFinish = false;
            Records.Clear();
        }

        public List<byte> GetNextRequestData()
        {
            return BitConverter.GetBytes(_nextIndex).ToList();
        }

        public void ParseData(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                isFinish = true;
                return;
            }
            if (data.Length % RecordLength != 0)
            {
                isError = true;
                return;
            }
            for (int offset = 0; offset < data.Length; offset += RecordLength)
            {
                Records.Add(new Encm3V5LogRecord(_nextIndex, data, offset));
                _nextIndex++;
            }
            OnPropertyChanged(nameof(Records));
        }
    }

    public class Encm3V5LogRecord
    {
        public Encm3V5LogRecord(int index, byte[] data, int offset)
        {
            Index = index;
            Seconds = BitConverter.ToUInt32(data, offset);
            MilliSeconds = BitConverter.ToUInt16(data, offset + 4);
            Code = BitConverter.ToUInt16(data, offset + 6);
            Data = data.Skip(offset + 8).Take(8).ToArray();
        }

        public int Index { get; }
        public uint Seconds { get; }
        public ushort MilliSeconds { get; }
        public ushort Code { get; }
        public byte[] Data { get; }

        public DateTime Time => new DateTime(1970, 1, 1).AddSeconds(Seconds).AddMilliseconds(MilliSeconds);

        public string DataString => string.Join(" ", Data.Select(b => b.ToString("X2")));
    }
}
