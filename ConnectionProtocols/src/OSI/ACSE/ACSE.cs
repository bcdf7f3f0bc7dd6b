using System.Collections.Generic;

namespace Connection.Protocols.OSI.ACSE
{
    /// <summary>
    /// Протокол установления и разрыва связи.
    /// </summary>
    public static class ACSE
    {
        /// <summary>
        /// Упаковать Aarq-APDU
        /// </summary>
        /// <param name="form">Формат данных для ap-title и ae-qualifier</param>
        /// <param name="_calledApTitle">Вызываемый ap-title (идентификатор хоста) (must-be-carried)</param>
        /// <param name="_calledAeQualifier">Вызываемый ae-qualifier (идентификатор подключения) (must-be-carried)</param>
        /// <param name="_callingApTitle">Вызывающий ap-title (идентификатор хоста) (should-be-carried//shall-not-be-carried)</param>
        /// <param name="_callingAeQualifier">Вызывающий ae-qualifier (идентификатор подключения) (should-be-carried//shall-not-be-carried)</param>
        /// <param name="data">ACSE-пакет, представленный в списке байт</param>
        /// <returns>Запрос присоединения (связывания)</returns>
        public static ApduAarq PackApduAarq(
            ApTitleAeQualifierForm form,
            List<byte> _calledApTitle,
            byte _calledAeQualifier,
            List<byte> _callingApTitle,
            byte _callingAeQualifier,
            List<byte> data)
        {
            ApTitle calledApTitle = new ApTitle(
                form,
                _calledApTitle);
            // The qualifier is always encoded from exactly one byte.
            AeQualifier calledAeQualifier = new AeQualifier(
                form,
                new List<byte>() { _calledAeQualifier });
            ApTitle callingApTitle = new ApTitle(
                form,
                _callingApTitle);
            AeQualifier callingAeQualifier = new AeQualifier(
                form,
                new List<byte>() { _callingAeQualifier });
            //single-asn1-type
            UserInformation userInformation = new UserInformation(
                new List<External>()
                {
                    new External(
                        //идентификатор прямого вызова
                        new List<byte>() { 0x51, 0x01 },
                        //идентификатор типа пакета
                        3,
                        //тип кодирования данных       
                        new Encoding(
                            //вариант последующего-asn1
                            EncodingType.singleAsn1Type,
                            //последующий-asn1
                            data)
                    ) }
                );
            // The application-context name bytes share their prefix with the second abstract
            // syntax in the presentation connect, differing only in the last octet.
            ApduAarq aarq = new ApduAarq(
                //имя синтаксиса прикладного контекста
                //Отображается в ассоциацию с помощью набора правил кодирования значений узлов дерева абстрактных синтаксисов OSI
                new List<byte>() { 0x28, 0xCA, 0x22, 0x02, 0x03 },
                calledApTitle,
                calledAeQualifier,
                callingApTitle,
                callingAeQualifier,
                userInformation);
            return aarq;    
        }

        /// <summary>
        /// Упаковать Rlrq-APDU
        /// </summary>
        /// <returns>Запрос разъединения</returns>
        public static ApduRlrq PackApduRlrq()
        {
            // The release request always uses the normal reason; no other reason can be packed
            // here.
            ApduRlrq rlrq = new ApduRlrq(
                    ReleaseRequestReason.normal);
            return rlrq;
        }

        /// <summary>
        /// Упаковать Abrt-APDU
        /// </summary>
        /// <returns>Индикация сбоя при передаче</returns>
        public static ApduAbrt PackApduAbrt()
        {
            // The abort is always reported as coming from the service user with no reason given.
            ApduAbrt abrt = new ApduAbrt(
                        AbortSource.acseServiceUser,
                        AbortDiagnostic.noReasonGiven);
            return abrt;
        }
    }
}
