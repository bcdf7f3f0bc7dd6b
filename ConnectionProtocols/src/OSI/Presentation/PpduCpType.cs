using System.Collections.Generic;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Тип протокольного блока управления представления (Пользователь -> Провайдер).
    /// </summary>
    public class PpduCpType : Ppdu
    {
        /// <summary>
        /// Селектор режима
        /// </summary>
        public Mode modeSelector { get; set; }
        /// <summary>
        /// Параметры обычного режима
        /// </summary>
        public NormalModeParameters normalModeParameters { get; set; }

        /// <summary>
        /// Тип протокольного блока управления представления (конструктор со значениями селектора режима и параметры обычного режима)
        /// </summary>
        public PpduCpType(
            Mode mode,
            NormalModeParameters nmp)
        {
            modeSelector = mode;
            normalModeParameters = nmp;
        }

        /// <summary>
        /// Получить список байт, представляющий CP-тип
        /// </summary>
        /// <returns>Список байт</returns>
        public List<byte> GetBytes()
        {
            // The layout is the same as in PpduCpaType.GetBytes: [0]{[0] mode}, then [2]
            // parameters, inside a universal SET.
            var modeValue = new BER(
                    Asn1BerClassOfTag.ContextSpecific,
                    Asn1BerType.Primitive,
                    0,
                    new List<byte>() { (byte) this.modeSelector});
            var modeSelector = new BER(
                    Asn1BerClassOfTag.ContextSpecific,
                    Asn1BerType.Constructed,
                    0,
                    modeValue.GetBytes()); 
            var normalModeParameters = new BER(
                    Asn1BerClassOfTag.ContextSpecific,
                    Asn1BerType.Constructed,
                    2,
                    this.normalModeParameters.GetBytes());
            List<byte> cpTypeData = new List<byte>();
            cpTypeData.AddRange(modeSelector.GetBytes());
            cpTypeData.AddRange(normalModeParameters.GetBytes());
            var cpTypeAsn = new BER(Asn1BerClassOfTag.Universal,
                Asn1BerType.Constructed,
                (int)Asn1BerUniversalTag.SetAndSetOf,
                cpTypeData);
            return cpTypeAsn.GetBytes();
        }
    }
}
