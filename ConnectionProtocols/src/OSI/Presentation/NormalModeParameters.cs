using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// Первая информация о параметрах установки связи.
    /// </summary>
    public class NormalModeParameters
    {
        /* 
         Tag = 0 protocol-version 
         Содержит данные о номере версии структуры. Если в данных пусто значит нет 
         версии структуры, то есть ее поля не определены, но возможно использование 
         протокола инкапсуляции или обратная совместимость. Данные могут быть не присланы при использовании.
         */
        private bool useProtocolVersion { get; set; }
        public List<byte> protocolVersion { get; set; }

        /* 
         Tag = 1 calling-presentation-selector
         Данные о требуемом адресе точки приложения представления. 
         NSAP-адрес является глобальным уникальным адресом точки доступа для данного протокола MROX.
         */
        private bool useCallingPresentationSelector { get; set; }
        public List<byte> callingPresentationSelector { get; set; }

        /* 
         Tag = 2 called-presentation-selector
         Данные о выбранном адресе точки доступа представления. Адрес выбирается из предложенных клиентом в параметре presentation-context-identifier-list.
         */
        private bool useCalledPresentationSelector { get; set; }
        public List<byte> calledPresentationSelector { get; set; }

        /* 
        Tag = 3 responding-presentation-selector
        Данные о выбранном адресе точки доступа представления. 
        */
        private bool useRespondingPresentationSelector { get; set; }
        public List<byte> respondingPresentationSelector { get; set; }

        /* 
        Tag = 4 presentation-context-definition-list
        Описывает предлагаемые контексты представления, определяя набор преобразований, 
        доступных для каждого предлагаемого абстрактного синтаксиса.
        */
        private bool usePresentationContextDefinitionList { get; set; }
        public List<ContextList> presentationContextDefinitionList { get; set; }

        /* 
        Tag = 5 presentation-context-definition-result-list
        Определяет результат согласия по поводу каждого из предложенных М-SETUP.Indication 
        контекстов представления. 
        */
        private bool usePresentationContextDefinitionResultList { get; set; }
        public List<ResultList> presentationContextDefinitionResultList { get; set; }

        /* 
        Tag = 6 default-context-name
        Он позволяет инициатору использовать контекст по умолчанию, определенный 
        заранее согласованными правилами преобразования и абстрактными синтаксическими структурами.
        */
        private bool useDefaultContextName { get; set; }
        public DefaultContextName defaultContextName { get; set; }

        /* 
        Tag = 7 default-context-result
        Данные определяют, является ли отказ слушателя в принятии 
        основного запроса на создание SUPM-соединения окончательным (т.е. невозможна переуточненная попытка).
        */
        private bool useDefaultContextResult { get; set; }
        public Result defaultContextResult { get; set; }

        /* 
        Tag = 8 presentation-requirements
        Определяет требования к службе представления, которые согласованы. 
        Определены только базовое требование к службам представления, окончательное согласие и общие требования. 
        Если тэг не определен, то по умолчанию нет требований к базовой службе представления, окончательности и специальным аспектам. 
        */
        private bool usePresentationRequirements { get; set; }
        public List<byte> presentationRequirements { get; set; }

        /* 
        Tag = 9 user-session-requirements
        Определяет, были ли намечены дополнительные требования к сеанса. В настоящее время эти 
        требования представляют собой битовую строку, в которой каждый бит представляет определенный 
        компонент (подпрограмму) функциональности базового сеанса, как определено в ISO 8823.
        Если этот тэг опущен, это по умолчанию означает, что не было никаких дополнительных специальных требований сеанса.
        */
        private bool useUserSessionRequirements { get; set; }
        public List<byte> userSessionRequirements { get; set; }

        /* 
        Tag = 10 provider-reason
        Оно содержит действительное значение, только если result-параметр установлен на «user-rejection». 
        Параметр указывает на причину возникновения провайдера (например «Резерв», «Переполнение», «Ошибка протокола инициатора», «Ошибка протокола слушателя», «Синтаксический слой E_ Ошибка» (и "Seplink прекращение работы"), «синтаксическая ошибка обмена», «нет совместных систем кодирования/синтаксиса», «отсутствие контекста по умолчанию поддержки, »отсутствие общих выбранных контекстов») для причины неудачи. 
        Этот параметр должен быть опущенным, если result-параметр имеет значение «acceptance» (принятие).
        */
        private bool useProviderReason { get; set; }
        public ProviderReason providerReason { get; set; }

        /* 
        Tag = 11 protocol-options
        Определяет набор функциональных возможностей протокола уровня представлений и сеанса (т.е. 
        элементы процедуры, как определено в ISO 8823). По умолчанию означает, что не была договорена какие-либо специальные функции.
        */
        private bool useProtocolOptions { get; set; }
        public List<byte> protocolOptions { get; set; }

        /* 
        Tag = 12 initiators-nominated-context
        Если это поле присутствует, то инициатор использует контекст предложенный 
        пользователем или контекст представления — «PRES-контексты юзера».
        */
        private bool useInitiatorsNominatedContext { get; set; }
        public int initiatorsNominatedContext { get; set; }

        /* 
        Tag = 13 extensions
        Данное поле может использоваться для указания расширений инициатором или слушателем.
        */
        private bool useExtensions { get; set; }
        public Extensions extensions { get; set; }

        /* 
        Tag = 17 ASN1-type
        Использование данных объемной структуры требует повышенного времени разбора структуры.
        */
        private bool useUserData { get; set; }
        public UserData userData { get; set; }

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public NormalModeParameters()
        {
        }
        /// <summary>
        /// Only user data is marked for sending, so GetBytes produces just the user data encoding.
        /// </summary>
        public NormalModeParameters(UserData _userData)
        {
            useUserData = true;
            userData = _userData;
        }

        /// <summary>
        /// These four fields are flagged for GetBytes; other fields stay unsent even if set later,
        /// because their flags are private.
        /// </summary>
        public NormalModeParameters(
            List<byte> _callingPresentationSelector,
            List<byte> _calledPresentationSelector,
            List<ContextList> _presentationContextDefinitionList,
            UserData _userData)
        {
            useCallingPresentationSelector = true;
            callingPresentationSelector = _callingPresentationSelector;
            useCalledPresentationSelector = true;
            calledPresentationSelector = _calledPresentationSelector;
            usePresentationContextDefinitionList = true;
            presentationContextDefinitionList = _presentationContextDefinitionList;
            useUserData = true;
            userData = _userData;
        }

        /// <summary>
        /// Подготавливает данные об адресе точки приложения представления 
        /// для отправки в ассоциативной структуре, согласно EN 13757-7.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetCallingPresentationSelectorBytes()
        {
            // Selectors are context-specific primitive elements; the tag numbers 1 and 2 must
            // match those ParsePresentationSelector checks.
            BER callingPresentationSelectorBER = new BER(
                 Asn1BerClassOfTag.ContextSpecific,
                 Asn1BerType.Primitive,
                 1,
                 callingPresentationSelector
                 );

            return callingPresentationSelectorBER.GetBytes();
        }

        /// <summary>
        /// Подготавливает данные об адресе точки доступа представления 
        /// для отправки в ассоциативной структуре, согласно EN 13757-7.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetCalledPresentationSelectorBytes()
        {
            BER calledPresentationSelectorBER = new BER(
                 Asn1BerClassOfTag.ContextSpecific,
                 Asn1BerType.Primitive,
                 2,
                 calledPresentationSelector
                 );

            return calledPresentationSelectorBER.GetBytes();
        }

        /// <summary>
        /// Подготавливает контекстов представления 
        /// для отправки в ассоциативной структуре, согласно EN 13757-7.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetPresentationContextDefinitionListBytes()
        {
            // Each ContextList becomes a SEQUENCE, and all of them are wrapped together in one
            // context-specific constructed element [4].
            List<byte> presentationContextDefinitionListData = new List<byte>();

            // A null list throws here, so the list must be set whenever it is flagged for sending.
            foreach (var presentationContextDefinitionListItem in presentationContextDefinitionList)
            {
                BER presentationContextDefinitionListItemBER = new BER(
                    Asn1BerClassOfTag.Universal,
                    Asn1BerType.Constructed,
                    16, // Последовательность
                    presentationContextDefinitionListItem.GetBytes()
                    );

                presentationContextDefinitionListData.AddRange(
                    presentationContextDefinitionListItemBER.GetBytes()
                    );
            }

            BER presentationContextDefinitionListBER = new BER(
                 Asn1BerClassOfTag.ContextSpecific,
                 Asn1BerType.Constructed,
                 4,
                 presentationContextDefinitionListData
                 );

            return presentationContextDefinitionListBER.GetBytes();
        }

        /// <summary>
        /// Подготавливает структуру userData для отправки.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetUserDataBytes()
        {
            return userData.GetBytes();
        }

        /// <summary>
        /// Подготавливает структуру NormalModeParameters для отправки.
        /// </summary>
        /// <returns>
        /// Массив байтов для отправки.
        /// </returns>
        public List<byte> GetBytes()
        {
            // Elements are written in ascending tag order: 1, 2, 4 and then user data; only
            // flagged fields are included.
            List<byte> data = new List<byte>();

            if (useCallingPresentationSelector)
            {
                data.AddRange(GetCallingPresentationSelectorBytes());
            }

            if (useCalledPresentationSelector)
            {
                data.AddRange(GetCalledPresentationSelectorBytes());
            }

            if (usePresentationContextDefinitionList)
            {
                data.AddRange(GetPresentationContextDefinitionListBytes());
            }

            if (useUserData)
            {
                data.AddRange(GetUserDataBytes());
            }

            return data;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры PresentationSelector.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры PresentationSelector.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура PresentationSelector полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParsePresentationSelector(string name, int tag, ref string message, ref List<byte> data)
        {
            // One routine serves all three selectors; the tag chooses both the expected identifier
            // and the field that receives the value.
            message = string.Format("{0}->{1}",
                message,
                name);

            BER presentationSelectorBER = new BER(data);

            if (presentationSelectorBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Primitive,
                tag,
                presentationSelectorBER.Identifier.Class,
                presentationSelectorBER.Identifier.Type,
                presentationSelectorBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                // A tag other than 1, 2 or 3 matches the identifier but stores nothing, while the
                // bytes are still consumed.
                if (tag == 1)
                {
                    callingPresentationSelector = presentationSelectorBER.Data;
                }
                else if (tag == 2)
                {
                    calledPresentationSelector = presentationSelectorBER.Data;
                }
                else if (tag == 3)
                {
                    respondingPresentationSelector = presentationSelectorBER.Data;
                }
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            data = data.Skip(presentationSelectorBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры callingPresentationSelector.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры callingPresentationSelector.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура callingPresentationSelector полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParseCallingPresentationSelector(ref string message, ref List<byte> data)
        {
            return ParsePresentationSelector(
                "Calling-presentation-selector",
                1,
                ref message,
                ref data
                );
        }

        /// <summary>
        /// Разбор и присвоение полей структуры calledPresentationSelector.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры calledPresentationSelector.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура calledPresentationSelector полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParseCalledPresentationSelector(ref string message, ref List<byte> data)
        {
            return ParsePresentationSelector(
                "Called-presentation-selector",
                2,
                ref message,
                ref data
                );
        }

        /// <summary>
        /// Разбор и присвоение полей структуры respondingPresentationSelector.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры respondingPresentationSelector.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура respondingPresentationSelector полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool ParseRespondingPresentationSelector(ref string message, ref List<byte> data)
        {
            return ParsePresentationSelector(
                "Responding-presentation-selector",
                3,
                ref message,
                ref data
                );
        }

        /// <summary>
        /// Разбор и присвоение полей структуры ContextList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры ContextList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура ContextList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        private bool ParseContextList(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Context-list",
                message);

            BER contextListBER = new BER(data);

            if (contextListBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.Universal,
                Asn1BerType.Constructed,
                16, // 16
                contextListBER.Identifier.Class,
                contextListBER.Identifier.Type,
                contextListBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                ContextList contextListItem = new ContextList();

                List<byte> contextListData = contextListBER.Data;

                if (!contextListItem.Parse(ref message, ref contextListData))
                {
                    return false;
                }

                // Relies on ParsePresentationContextDefinitionList creating the list first; called
                // on its own with a null list, this throws.
                presentationContextDefinitionList.Add(contextListItem);
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            data = data.Skip(contextListBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры presentationContextDefinitionList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры presentationContextDefinitionList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура presentationContextDefinitionList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        private bool ParsePresentationContextDefinitionList(ref string message, ref List<byte> data)
        {
            // The path for this list is kept so that each ContextList item's error path starts
            // from the list, not from the previous item.
            string messageBackup = string.Format("{0}->Presentation-context-definition-list",
                message);

            message = messageBackup;

            BER presentationContextDefinitionListBER = new BER(data);

            if (presentationContextDefinitionListBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed,
                4, // SEQUENCE
                presentationContextDefinitionListBER.Identifier.Class,
                presentationContextDefinitionListBER.Identifier.Type,
                presentationContextDefinitionListBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                // Replaces any previous list, so only the last [4] element seen by Parse remains.
                presentationContextDefinitionList = new List<ContextList>();

                List<byte> presentationContextDefinitionListData = presentationContextDefinitionListBER.Data;

                // An empty [4] element leaves an empty list rather than null.
                while (presentationContextDefinitionListData.Count > 0)
                {
                    message = messageBackup;

                    if (!ParseContextList(ref message, ref presentationContextDefinitionListData))
                    {
                        return false;
                    }
                }
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            // Data is advanced only after every item parsed, so on failure the caller's data still
            // points at this element.
            data = data.Skip(presentationContextDefinitionListBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры resultList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры resultList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура resultList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        private bool ParseResultList(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Result-list",
                message);

            BER resultListBER = new BER(data);

            if (resultListBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.Universal,
                Asn1BerType.Constructed,
                16, // 16
                resultListBER.Identifier.Class,
                resultListBER.Identifier.Type,
                resultListBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                ResultList resultListItem = new ResultList();

                List<byte> resultListData = resultListBER.Data;

                if (!resultListItem.Parse(ref message, ref resultListData))
                {
                    return false;
                }

                // Relies on ParsePresentationContextDefinitionResultList creating the list first;
                // called on its own with a null list, this throws.
                presentationContextDefinitionResultList.Add(resultListItem);
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            data = data.Skip(resultListBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры PresentationContextDefinitionResultList.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры PresentationContextDefinitionResultList.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура PresentationContextDefinitionResultList полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        private bool ParsePresentationContextDefinitionResultList(ref string message, ref List<byte> data)
        {
            string messageBackup = string.Format("{0}->Presentation-context-definition-result-list",
                message);

            message = messageBackup;

            BER presentationContextDefinitionResultListBER = new BER(data);

            if (presentationContextDefinitionResultListBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed,
                5, // 5
                presentationContextDefinitionResultListBER.Identifier.Class,
                presentationContextDefinitionResultListBER.Identifier.Type,
                presentationContextDefinitionResultListBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                // Replaces any previous result list, so only the last [5] element seen by Parse
                // remains.
                presentationContextDefinitionResultList = new List<ResultList>();

                List<byte> presentationContextDefinitionResultListData = presentationContextDefinitionResultListBER.Data;

                while (presentationContextDefinitionResultListData.Count > 0)
                {
                    message = messageBackup;

                    if (!ParseResultList(ref message, ref presentationContextDefinitionResultListData))
                    {
                        return false;
                    }
                }
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            data = data.Skip(presentationContextDefinitionResultListBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры DefaultContextResult.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры DefaultContextResult.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура DefaultContextResult полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        private bool ParseDefaultContextResult(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Default-context-result",
                message);

            BER defaultContextResultBER = new BER(data);

            if (defaultContextResultBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            // The result is expected as a constructed [7] wrapping an element that Result.Parse
            // reads.
            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed,
                7, // 7
                defaultContextResultBER.Identifier.Class,
                defaultContextResultBER.Identifier.Type,
                defaultContextResultBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                defaultContextResult = new Result();

                List<byte> defaultContextResultOneData = defaultContextResultBER.Data;

                if (!defaultContextResult.Parse(ref message, ref defaultContextResultOneData))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            data = data.Skip(defaultContextResultBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры ProviderReason.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры ProviderReason.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура ProviderReason полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        private bool ParseProviderReason(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Provider-reason",
                message);

            BER providerReasonBER = new BER(data);

            if (providerReasonBER.InvalidStructure)
            {
                message = string.Format("{0}: {1}",
                    message,
                    Localization.Asn1ParseError);

                return false;
            }

            // The reason is expected as a constructed [10], and only the first content byte is
            // used as the reason code.
            string resultCompareIdentifier = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed,
                10, // 10
                providerReasonBER.Identifier.Class,
                providerReasonBER.Identifier.Type,
                providerReasonBER.Identifier.TagNumber
                );

            if (resultCompareIdentifier == string.Empty)
            {
                // An empty [10] element has no Data[0] and throws here, not returning false; bytes
                // after the first are ignored.
                providerReason = new ProviderReason((ProviderReasonType)providerReasonBER.Data[0]);
            }
            else
            {
                message = string.Format("{0}: {1}",
                    message,
                    resultCompareIdentifier);

                return false;
            }

            data = data.Skip(providerReasonBER.Length).ToList();

            return true;
        }

        /// <summary>
        /// Разбор и присвоение полей структуры normalModeParameters.
        /// </summary>
        /// <param name="message">
        /// В случае успеха передается результат разбора структуры normalModeParameters.
        /// В противном случае передается строка сообщения.
        /// </param>
        /// <param name="data">
        /// Структура normalModeParameters полученная от сервера.
        /// </param>
        /// <returns>Статус разбора структуры.</returns>
        public bool Parse(ref string message, List<byte> data)
        {
            // Fields are accepted in any order; each pass decides from the next element's class
            // and tag which parser to run.
            string messageBackup = message;

            while (data.Count > 0)
            {
                // The structure is not checked before the tag is read, so an invalid element
                // reaching the default branches is skipped by its reported Length.
                BER normalModeParametersBER = new BER(data);
                // Resets the path each pass so an error names only the element that failed, not
                // those parsed before it.
                message = messageBackup;

                if (normalModeParametersBER.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    // Each parser re-reads the element from data and advances data itself, so the
                    // switch must not skip it again.
                    switch ((NormalModeParameterContextSpesificType)normalModeParametersBER.Identifier.TagNumber)
                    {
                        case NormalModeParameterContextSpesificType.callingPresentationSelector:
                            if (!ParseCallingPresentationSelector(ref message, ref data))
                            {
                                return false;
                            }

                            useCallingPresentationSelector = true;
                            break;
                        case NormalModeParameterContextSpesificType.calledPresentationSelector:
                            if (!ParseCalledPresentationSelector(ref message, ref data))
                            {
                                return false;
                            }

                            useCalledPresentationSelector = true;
                            break;
                        case NormalModeParameterContextSpesificType.respondingPresentationSelector:
                            if (!ParseRespondingPresentationSelector(ref message, ref data))
                            {
                                return false;
                            }

                            useRespondingPresentationSelector = true;
                            break;
                        case NormalModeParameterContextSpesificType.presentationContextDefinitionList:
                            if (!ParsePresentationContextDefinitionList(ref message, ref data))
                            {
                                return false;
                            }

                            usePresentationContextDefinitionList = true;
                            break;
                        case NormalModeParameterContextSpesificType.presentationContextDefinitionResultList:
                            if (!ParsePresentationContextDefinitionResultList(ref message, ref data))
                            {
                                return false;
                            }

                            usePresentationContextDefinitionResultList = true;
                            break;
                        case NormalModeParameterContextSpesificType.defaultContextResult:
                            if (!ParseDefaultContextResult(ref message, ref data))
                            {
                                return false;
                            }

                            useDefaultContextResult = true;
                            break;
                        case NormalModeParameterContextSpesificType.providerReason:
                            if (!ParseProviderReason(ref message, ref data))
                            {
                                return false;
                            }

                            useProviderReason = true;
                            break;
                        // Unknown context-specific tags, including 0, 6, 8, 9, 11, 12 and 13, are
                        // skipped with no error and leave their fields unset.
                        default:
                            data = data.Skip(normalModeParametersBER.Length).ToList();
                            break;
                    }
                }
                else if (normalModeParametersBER.Identifier.Class == Asn1BerClassOfTag.Application)
                {
                    // User data may come as either application type; both go to UserData.Parse,
                    // which reads the type from the element itself.
                    switch((NormalModeParameterApplicationType)normalModeParametersBER.Identifier.TagNumber)
                    {
                        case NormalModeParameterApplicationType.userDataSimplyEncodedData:
                            userData = new UserData();

                            if (!userData.Parse(ref message, ref data))
                            {
                                return false;
                            }

                            useUserData = true;
                            break;
                        case NormalModeParameterApplicationType.userDataFullyEncodedData:
                            userData = new UserData();

                            if (!userData.Parse(ref message, ref data))
                            {
                                return false;
                            }

                            useUserData = true;
                            break;
                        // Other application tags are skipped without error.
                        default:
                            data = data.Skip(normalModeParametersBER.Length).ToList();
                            break;
                    }
                }
                else
                {
                    // Universal and private elements at this level are skipped, so unexpected data
                    // never fails the parse here.
                    data = data.Skip(normalModeParametersBER.Length).ToList();
                }
            }

            // An empty input returns true with no fields set.
            return true;
        }
    }
}
