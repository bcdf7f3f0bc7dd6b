using System.Collections.Generic;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Тип протокольного блока управления представления (Пользователь -> Провайдер).
    /// </summary>
    public class PpduAruType : Ppdu
    {
        /// <summary>
        /// Параметры обычного режима
        /// </summary>
        public NormalModeParametersAr normalModeParameters { get; set; }

        /// <summary>
        /// Тип протокольного блока управления представления (конструктор со значениями селектора режима и параметры обычного режима)
        /// </summary>
        public PpduAruType(
            NormalModeParametersAr nmp)
        {
            normalModeParameters = nmp;
        }

        /// <summary>
        /// Получить список байт, представляющий normal-mode-parameters AruType
        /// </summary>
        /// <returns>Список байт</returns>
        public List<byte> GetBytesNormalModeParameters()
        {
            // For ARU the parameters sit under context tag [0] with no outer SET, unlike CP and
            // CPA, which use [2] inside a SET.
            var normalModeParametersAsn1 = new BER(
                    Asn1BerClassOfTag.ContextSpecific,
                    Asn1BerType.Constructed,
                    0,
                    normalModeParameters.GetBytes());
            return normalModeParametersAsn1.GetBytes();
        }

        /// <summary>
        /// Получить список байт, представляющий AruType
        /// </summary>
        /// <returns>Список байт</returns>
        public List<byte> GetBytes()
        {
            return GetBytesNormalModeParameters();
        }
    }
}
