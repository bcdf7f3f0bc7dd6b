using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Тип протокольного блока управления представления (Провайдер -> Пользователь).
    /// </summary>
    public class PpduCpaType : Ppdu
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
        /// Тип протокольного блока управления представления (конструктор по умолчанию)
        /// </summary>
        public PpduCpaType() { }

        /// <summary>
        /// Тип протокольного блока управления представления (конструктор со значениями селектора режима и параметры обычного режима)
        /// </summary>
        public PpduCpaType(
            Mode mode,
            NormalModeParameters nmp)
        {
            modeSelector = mode;
            normalModeParameters = nmp;
        }

        /// <summary>
        /// Получение соответствующего значения в списке байт из условия выбора режима
        /// </summary>
        /// <returns>Список байт</returns>
        private List<byte> GetModeSelectorBytes()
        {
            // The mode value is a single byte inside [0] primitive, nested in [0] constructed,
            // giving two tags with tag 0 at both levels.
            var modeValue = new BER(
                    Asn1BerClassOfTag.ContextSpecific,
                    Asn1BerType.Primitive,
                    0,
                    new List<byte>() { (byte)this.modeSelector });
            var modeSelector = new BER(
                    Asn1BerClassOfTag.ContextSpecific,
                    Asn1BerType.Constructed,
                    0,
                    modeValue.GetBytes()); 
            return modeSelector.GetBytes();
        }

        /// <summary>
        /// Получение списка байт из параметров обычного режима
        /// </summary>
        /// <returns>Список байт</returns>
        private List<byte> GetNormalModeParametersBytes()
        {
            // Context tag [2] marks normal-mode parameters; ParseNormalModeParameters checks for
            // the same tag.
            var normalModeParametersAsn1 = new BER(
                    Asn1BerClassOfTag.ContextSpecific,
                    Asn1BerType.Constructed,
                    2,
                    normalModeParameters.GetBytes());
            return normalModeParametersAsn1.GetBytes();
        }

        /// <summary>
        /// Получить список байт, представляющий CPA-тип
        /// </summary>
        /// <returns>Список байт</returns>
        public List<byte> GetBytes()
        {
            List<byte> data = new List<byte>();
            data.AddRange(GetModeSelectorBytes());
            data.AddRange(GetNormalModeParametersBytes());
            // The CPA body is a universal SET holding mode selector then normal-mode parameters.
            var cpaTypeAsn = new BER(Asn1BerClassOfTag.Universal,
                Asn1BerType.Constructed,
                (int)Asn1BerUniversalTag.SetAndSetOf,
                data);
            return cpaTypeAsn.GetBytes();
        }

        /// <summary>
        /// Разбор ModeSelector в данные в список байт
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        private bool ParseModeSelector(
            ref string message,
            ref List<byte> data)
        {
            message += string.Format("->Mode-selector");

            //Расшифровать текущий пакет
            var modeSelectorAsn = new BER(data);
            if (modeSelectorAsn.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string code = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 0,
                modeSelectorAsn.Identifier.Class, modeSelectorAsn.Identifier.Type, modeSelectorAsn.Identifier.TagNumber);
            if (code == string.Empty)
            {
                //Расшифровать текущий пакет
                message += string.Format("->Mode-value");
                var modeSelectorValueAsn = new BER(modeSelectorAsn.Data);
                if (modeSelectorValueAsn.InvalidStructure)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }

                code = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0,
                    modeSelectorValueAsn.Identifier.Class, modeSelectorValueAsn.Identifier.Type, modeSelectorValueAsn.Identifier.TagNumber);
                if (code == string.Empty)
                {
                    // Only the first content byte is read as the mode; any further bytes are
                    // ignored.
                    if (modeSelectorValueAsn.Data.Count > 0)
                    {
                        //Значение селектора режима
                        modeSelector = (Mode)modeSelectorValueAsn.Data.First();
                    }
                    else
                    {
                        message = string.Format("{0}: Значение отсутствует", message);
                        return false;
                    }
                }
                else
                {
                    message = string.Format("{0}: {1}", message, code);
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, code);
                return false;
            }

            //Получить данные для дальнейшего разбора
            data = data.Skip(modeSelectorAsn.Length).ToList();
            return true;
        }

        /// <summary>
        /// Разбор параметров обычного режима в CPC-тип блока данных
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        private bool ParseNormalModeParameters(
            ref string message,
            ref List<byte> data)
        {
            message += string.Format("->Normal-mode-parameters");

            //Расшифровать текущий пакет
            var normalModeParametersAsn = new BER(data);
            if (normalModeParametersAsn.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string code = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 2,
                normalModeParametersAsn.Identifier.Class, normalModeParametersAsn.Identifier.Type, normalModeParametersAsn.Identifier.TagNumber);
            if (code == string.Empty)
            {
                // An empty [2] element is rejected rather than producing default parameters.
                if (normalModeParametersAsn.Data.Count > 0)
                {
                    normalModeParameters = new NormalModeParameters();
                    if (!normalModeParameters.Parse(ref message, normalModeParametersAsn.Data))
                    {
                        return false;
                    }
                }
                else
                {
                    message = string.Format("{0}: Значение отсутствует", message);
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, code);
                return false;
            }

            //Данные для дальнейшего разбора
            data = data.Skip(normalModeParametersAsn.Length).ToList();
            return true;
        }

        /// <summary>
        /// Разбор CPA-типа блока данных в список байт
        /// </summary>
        /// <param name="message">Минимальная информация о пакете</param>
        /// <param name="data">Данные (список байт)</param>
        /// <returns>Минимальная информация о пакете</returns>
        public bool Parse(
            ref string message,
            ref List<byte> data)
        {
            // The CPA prefix is saved so each sub-parse below starts its trail from the same
            // point; on failure, the message shows only the failing branch.
            string cpaMessage = string.Format("{0} CPA-type", message);
            message = cpaMessage;

            //Расшифровать текущий пакет
            var ppduCpa = new BER(data);
            if (ppduCpa.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string code = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, (int)Asn1BerUniversalTag.SetAndSetOf,
                        ppduCpa.Identifier.Class, ppduCpa.Identifier.Type, ppduCpa.Identifier.TagNumber);
            if (code == string.Empty)
            {
                //Разбор mode-selector
                var contentData = ppduCpa.Data;
                // The mode selector must come first in the content, because the normal-mode parser
                // reads from what it leaves behind.
                message = cpaMessage;
                if (!ParseModeSelector(ref message, ref contentData))
                {
                    return false;
                }
                //Разбор normal-mode-parameters
                message = cpaMessage;
                if (!ParseNormalModeParameters(ref message, ref contentData))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, code);
                return false;
            }

            //Получить данные для дальнейшего разбора
            data = data.Skip(ppduCpa.Length).ToList();
            return true;
        }
    }
}
