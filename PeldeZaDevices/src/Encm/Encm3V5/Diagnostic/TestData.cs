using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.Diagnostic
{
    /// <summary>
    /// Тестовые данные (ответ GetTestData): входы ТС по биту, начиная с младшего бита первого байта
    /// </summary>
    public class TestData : NotifyPropertyChanged
    {
        public byte[] Data { get; private set; } = new byte[0];

        public ObservableCollection<bool> Inputs { get; } = new ObservableCollection<bool>();

        public string DataString => string.Join(" ", Data.Select(b => b.ToString("X2")));

        public void Parse(byte[] data)
        {
            Data = data ?? new byte[0];
            Inputs.Clear();
            foreach (var b in Data)
                for (int bit = 0; bit < 8; bit++)
                    Inputs.Add(((b >> bit) & 1) != 0);
            OnPropertyChanged(nameof(Data));
            OnPropertyChanged(nameof(DataString));
        }
    }
}
