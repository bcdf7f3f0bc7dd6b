using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encm.Encm3V5.Diagnostic
{
    /// <summary>
    /// Диагностика модема GSM (ответ GsmGetDiagnosticData)
    /// </summary>
    public class Encm3V5GsmDiagnostic
    {
        public Encm3V5GsmDiagnosticData DiagnosticData { get; } = new Encm3V5GsmDiagnosticData();
    }

    /// <summary>
    /// Активная SIM (байт 0), уровень сигнала CSQ (байт 1), регистрация в сети (байт 2), подключение
    /// GPRS (байт 3), IP (4 байта), затем оператор - строка до нуля
    /// </summary>
    public class Encm3V5GsmDiagnosticData : NotifyPropertyChanged
    {
        public byte Sim { get; private set; }
        public byte SignalLevel { get; private set; }
        public byte Registration { get; private set; }
        public bool GprsAttached { get; private set; }
        public string Ip { get; private set; } = string.Empty;
        public string Operator { get; private set; } = string.Empty;

        /// <summary>
        /// Уровень сигнала в дБм (CSQ 0..31 -> -113..-51, 99 - нет данных)
        /// </summary>
        public int? SignalDbm => SignalLevel <= 31 ? -113 + 2 * SignalLevel : null;

        public void Parse(byte[] data)
        {
            if (data == null || data.Length < 4) return;
            Sim = data[0];
            SignalLevel = data[1];
            Registration = data[2];
            GprsAttached = data[3] != 0;
            if (data.Length >= 8)
                Ip = string.Join(".", data.Skip(4).Take(4));
            if (data.Length > 8)
                Operator = Encoding.GetEncoding(1251).GetString(data.Skip(8).TakeWhile(b => b != 0).ToArray());
            OnPropertyChanged(string.Empty);
        }
    }
}
