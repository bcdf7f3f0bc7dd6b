/*
 * Base for MMS PDUs, with a settable Type that subclasses override, and a static classifier that
 * parses the leading BER element and maps its tag number onto MmsPduType.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Основной пакет протокола MMS
    /// </summary>
    public class MmsPdu
    {
        public virtual MmsPduType Type { get; set; }

        /// <summary>
        /// Определяет тип пакета
        /// </summary>
        public static MmsPduType GetType(ref string message, ref List<byte> data)
        {
            BER berPdu = new BER(data);
            if (berPdu.InvalidStructure)
            {
                message = string.Format("{0} MmsPdu: {1}", message, "ASN.1 (Ошибка разбора)");
                return MmsPduType.unknown;
            }
            // Tag numbers 0 to 13 map straight onto the enum by cast; a higher tag, or an
            // unparseable structure, appends a note to message and yields unknown.
            if (berPdu.Identifier.TagNumber >= 14)
            {
                message = string.Format("{0} MmsPdu: {1}", message, "Тип Apdu Acse не поддерживается");
                return MmsPduType.unknown;
            }
            return (MmsPduType)(berPdu.Identifier.TagNumber);
        }
    }
}
