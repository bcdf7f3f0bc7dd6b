using System.Collections.Generic;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Уровень представления.
    /// </summary>
    public static class Presentation
    {
        /// <summary>
        /// Упаковать Cp-тип
        /// </summary>
        /// <param name="_callingPresentationSelector">Селектор вызывающего представления</param>
        /// <param name="_calledPresentationSelector">Селектор вызываемого представления</param>
        /// <param name="data">ACSE-пакет, представленный в списке байт</param>
        /// <returns>CP-тип</returns>
        public static PpduCpType PackPpduCpType(
            List<byte> _callingPresentationSelector,
            List<byte> _calledPresentationSelector,
            List<byte> data)
        {
            //имя синтаксиса передачи-asn1
            var transferSyntaxName = new List<TransferSyntaxName>()
            {
                new TransferSyntaxName(
                    new List<byte>(){ 0x51, 0x01 }),
            };

            // список контекстов
            ContextList presentationContext1 = new ContextList(
                //идентификатор
                1,
                //абстрактный синтаксис
                new List<byte>() { 0x52, 0x01, 0x00, 0x01 },
                //имя синтаксиса передачи-asn1
                transferSyntaxName);
            // Both contexts share the same transfer-syntax list instance.
            ContextList presentationContext2 = new ContextList(
                //идентификатор
                3,
                //абстрактный синтаксис
                new List<byte>() { 0x28, 0xCA, 0x22, 0x02, 0x01 },
                //имя синтаксиса передачи-asn1
                transferSyntaxName);
            // Context identifier 1 is the one referenced by the PDV-list below, so the ACSE
            // payload travels in the first context.
            var contextList = new List<ContextList>() { presentationContext1, presentationContext2 };

            // The payload bytes are carried as a single ASN.1 type, so they must already be one
            // complete BER element.
            PresentationDataValues pdv0 = new PresentationDataValues(
                    //вариант последующего-asn1
                    PresentationDataValuesType.singleASN1Type,
                    //последующий-asn1
                    data);
            //Полностью закодированные данные: {идентификатор контекста представления, pdv0}
            var fullyEncodedData = new List<PdvList>() { new PdvList(
                1,
                pdv0) };
            //пользовательские данные
            var userData = new UserData(fullyEncodedData);

            //Параметры обычного режима:
            //селектор вызывающего представления
            //селектор вызываемого представления
            //список контекстов представления
            //Пользовательские данные
            NormalModeParameters normalModeParameters = new NormalModeParameters(
                _callingPresentationSelector,
                _calledPresentationSelector,
                contextList,
                userData
                );

            //Упаковка в CP-тип
            return new PpduCpType(
                Mode.normal,
                normalModeParameters);
        }

        /// <summary>
        /// Упаковать Cpc-тип
        /// </summary>
        /// <param name="presentationContextIdentifier">Идентификатор</param>
        /// <param name="data">ACSE-пакет, представленный в списке байт</param>
        /// <returns>CPC-тип</returns>
        public static PpduCpcType PackPpduCpcType(
            PresentationContextIdentifierType presentationContextIdentifier,
            List<byte> data)
        {
            PresentationDataValues pdv0 = new PresentationDataValues(
                //вариант последующего-asn1
                PresentationDataValuesType.singleASN1Type,
                //последующий-asn1
                data);
            //Полностью закодированные данные: {идентификатор контекста представления, pdv0}
            var fullyEncodedData = new List<PdvList>() { new PdvList(
                (int)presentationContextIdentifier,
                pdv0) };
            //пользовательские данные
            var userData = new UserData(fullyEncodedData);
            //который может нести PPDU 
            PpduCpcType ppduCpc = new PpduCpcType(userData);
            return ppduCpc;
        }

        /// <summary>
        /// Упаковать Aru-тип
        /// </summary>
        /// <param name="data">ACSE-пакет, представленный в списке байт</param>
        /// <returns>Aru-тип</returns>
        public static PpduAruType PackPpduAruType(
            List<byte> data)
        {
            PresentationDataValues pdv0 = new PresentationDataValues(
                //вариант последующего-asn1
                PresentationDataValuesType.singleASN1Type,
                //последующий-asn1
                data);
            //Полностью закодированные данные: {идентификатор контекста представления, pdv0}
            var fullyEncodedData = new List<PdvList>() { new PdvList(
                1,
                pdv0) };
            //пользовательские данные
            var userData = new UserData(fullyEncodedData);
            // The abort payload is also tagged with context 1, the same identifier used in the
            // connect request.
            NormalModeParametersAr normalModeParameters = new NormalModeParametersAr(
                    userData
                );
            PpduAruType ppduAru = new PpduAruType(normalModeParameters);
            return ppduAru;
        }
    }
}
