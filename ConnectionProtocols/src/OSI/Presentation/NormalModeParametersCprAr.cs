/*
 * Encodes and decodes, with BER, the normal-mode parameter sets used by the OSI presentation
 * layer. NormalModeParametersCpr and NormalModeParametersAr hold optional fields, and
 * PresentationContextIdentifierList and ResultList are the nested records those fields contain.
 * Each GetBytes builds its child elements with BER and concatenates them, and a private use flag
 * on each optional field decides whether that field is written. Each Parse walks a byte list
 * element by element, dispatches on tag class and number to a per-field parser, and that parser
 * checks the identifier, fills the field and hands back the remaining bytes through its ref
 * argument. On failure a parser returns false and leaves an error path built from "->Name"
 * segments in the message.
 */
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Protocols.OSI.Session;
using Connection.Properties;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// 通常制御モードパラメーター CPR
    /// </summary>
    public class NormalModeParametersCpr
    {
        /// <summary>
        /// プロトコルバージョン
        /// </summary>
        private bool useProtocolVersion { get; set; }
        /// <summary>
        /// プロトコルバージョン
        /// </summary>
        public List<byte> protocolVersion { get; set; }
        /// <summary>
        /// 応答側プレゼンテーションセレクター
        /// </summary>
        private bool useRespondingPresentationSelector { get; set; }
        /// <summary>
        /// 応答側プレゼンテーションセレクター
        /// </summary>
        public List<byte> respondingPresentationSelector { get; set; }
        /// <summary>
        /// プレゼンテーションコンテキスト定義結果リスト
        /// </summary>
        private bool usePresentationContextDefinitionResultList { get; set; }
        /// <summary>
        /// プレゼンテーションコンテキスト定義結果リスト
        /// </summary>
        public List<ResultList> presentationContextDefinitionResultList { get; set; }
        /// <summary>
        /// デフォルトコンテキスト結果
        /// </summary>
        private bool useDefaultContextName { get; set; }
        /// <summary>
        /// デフォルトコンテキスト結果
        /// </summary>
        public DefaultContextName defaultContextResult { get; set; }
        /// <summary>
        /// プロバイダー理由
        /// </summary>
        private bool useProviderReason { get; set; }
        /// <summary>
        /// プロバイダー理由
        /// </summary>
        public ProviderReason providerReason { get; set; }
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        private bool useUserData { get; set; }
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public UserData userData { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NormalModeParametersCpr()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_userData">ユーザーデータ</param>
        public NormalModeParametersCpr(UserData _userData)
        {
            // The private flag is set together with the value, and the flag is what makes GetBytes
            // write the user data. Because the flags are private, assigning the public userData
            // property alone from outside leaves it out of the encoding unless Parse has set the
            // flag.
            useUserData = true;
            userData = _userData;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_respondingPresentationSelector">応答側プレゼンテーションセレクター</param>
        public NormalModeParametersCpr(List<byte> _respondingPresentationSelector)
        {
            // The selector is paired with its flag in the same way, so GetBytes emits it as
            // context-specific primitive [3]. No other flag is set, so an instance built with this
            // constructor encodes only the selector.
            useRespondingPresentationSelector = true;
            respondingPresentationSelector = _respondingPresentationSelector;
        }
        /// <summary>
        /// 応答側プレゼンテーションセレクター
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesRespondingPresentationSelector()
        {
            // The raw selector bytes are wrapped as context-specific primitive tag 3 without being
            // interpreted. ParsePresentationSelector with tag 3 reads the same shape back into
            // respondingPresentationSelector.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 3, respondingPresentationSelector);
            return ber.GetBytes();
        }
        /// <summary>
        /// プレゼンテーションコンテキスト定義結果リスト
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesPresentationContextDefinitionList()
        {
            // Each ResultList is encoded by its own GetBytes and wrapped in universal constructed
            // tag 16 (an ASN.1 SEQUENCE), and the sequences are concatenated in list order. An
            // empty list yields a [5] element with no content. A null list makes the foreach throw
            // NullReferenceException.
            List<byte> bytes = new List<byte>();
            foreach (ResultList resultList in presentationContextDefinitionResultList)
            {
                BER _ber = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, 16, resultList.GetBytes());
                bytes.AddRange(_ber.GetBytes());
            }
            // The concatenated sequences become the contents of one context-specific constructed
            // [5] element, which is the shape ParsePresentationContextDefinitionResultList
            // expects.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 5, bytes);
            return ber.GetBytes();
        }
        /// <summary>
        /// プロバイダー理由
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesProviderReason()
        {
            // providerReason must be non-null here. Its bytes become the contents of
            // context-specific primitive [10], and ParseProviderReason reads them back using only
            // the first content byte.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 10, providerReason.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        /// <returns></returns>
        public List<byte> GetUserDataBytes()
        {
            // The user data bytes are appended exactly as UserData.GetBytes returns them, with no
            // extra wrapper. On input, Parse likewise passes the element with its header to
            // UserData.Parse.
            return userData.GetBytes();
        }
        /// <summary>
        /// バイト配列
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            // Fields are appended in a fixed order: selector [3], result list [5], provider reason
            // [10], then user data. Each is written only when its private flag is set, so with no
            // flag set the result is an empty list.
            List<byte> data = new List<byte>();

            if (useRespondingPresentationSelector)
            {
                data.AddRange(GetBytesRespondingPresentationSelector());
            }
            if (usePresentationContextDefinitionResultList)
            {
                data.AddRange(GetBytesPresentationContextDefinitionList());
            }
            if (useProviderReason)
            {
                data.AddRange(GetBytesProviderReason());
            }
            if (useUserData)
            {
                data.AddRange(GetUserDataBytes());
            }

            return data;
        }
        /// <summary>
        /// プレゼンテーションセレクター
        /// </summary>
        /// <param name="name">型名</param>
        /// <param name="tag">タグ</param>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool ParsePresentationSelector(string name, int tag, ref string message, ref List<byte> data)
        {
            // This element's name is appended to the path in message so that an error shows where
            // in the nesting it happened. The caller's Parse loop resets message before each
            // element, so paths from earlier elements do not build up.
            message = string.Format("{0}->{1}", message, name);
            // new BER(data) reads the element at the start of data. InvalidStructure means the
            // header or length could not be decoded from the bytes that remain.
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // CompareIdentifier returns an empty string when class, type and tag number all match
            // the expected values. Otherwise it returns an error text, which is appended to the
            // path.
            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, tag, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                // An element with another tag can pass the identifier check, but its content is
                // discarded. Only tag 3 is stored.
                if (tag == 3)
                {
                    respondingPresentationSelector = ber.Data;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            // ber.Length is the number of bytes the whole element occupies, so skipping it leaves
            // data starting at the next sibling element. The shortened list reaches the caller
            // through ref.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// 応答側プレゼンテーションセレクター
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool ParseRespondingPresentationSelector(ref string message, ref List<byte> data)
        {
            // The fixed name and tag 3 are passed to the shared selector parser. The Parse loop
            // sets useRespondingPresentationSelector only after this returns true.
            return ParsePresentationSelector("Responding-presentation-selector", 3, ref message, ref data);
        }
        /// <summary>
        /// プレゼンテーションコンテキスト定義結果
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        private bool ParsePresentationContextDefinitionResult(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Result-list", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Each item inside [5] must be a universal constructed tag 16 SEQUENCE. Only its
            // content, not the whole element, is handed to ResultList.Parse.
            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, 16, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                ResultList resultList = new ResultList();
                // _data is a separate variable, so when ResultList.Parse reassigns its ref
                // argument to the remaining bytes, the outer data is unaffected. The outer data
                // advances only through the Skip below.
                List<byte> _data = ber.Data;
                if (!resultList.Parse(ref message, ref _data))
                {
                    return false;
                }
                // The list must already exist; ParsePresentationContextDefinitionResultList
                // creates it before calling here. The item is added only after its content has
                // parsed successfully.
                presentationContextDefinitionResultList.Add(resultList);
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }

        /// <summary>
        /// プレゼンテーションコンテキスト定義結果リスト
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        private bool ParsePresentationContextDefinitionResultList(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Presentation-context-definition-result-list", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 5, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                List<byte> _data = ber.Data;
                // A new list replaces any previous one, so a repeated [5] element keeps only the
                // last set of results. An empty [5] content leaves an empty list.
                presentationContextDefinitionResultList = new List<ResultList>();
                // Each call consumes one SEQUENCE from _data through its ref argument. For
                // example, content holding two SEQUENCEs loops twice and adds two ResultList
                // items. The first failure stops the loop and returns false, with its path left in
                // message.
                while (_data.Count > 0)
                {
                    if (!ParsePresentationContextDefinitionResult(ref message, ref _data))
                    {
                        return false;
                    }
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// プロバイダー理由
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        private bool ParseProviderReason(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Provider-reason", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 10, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                // A [10] element with no content is reported as a parse error instead of indexing
                // an empty list.
                if (ber.Data == null || ber.Data.Count == 0)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }
                // Only the first content byte is used as the reason code and is cast directly to
                // ProviderReasonType; any further content bytes are ignored. The C# enum cast also
                // accepts byte values that have no named member.
                providerReason = new ProviderReason((ProviderReasonType)ber.Data[0]);
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// パース
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // The incoming path is kept so that each element starts from the same prefix.
            // Sub-parsers append to message, and on failure it is left holding the failing
            // element's path.
            string tmpMessage = message;
            while (data.Count > 0)
            {
                BER ber = new BER(data);
                message = tmpMessage;
                // A length of zero or less would make Skip(ber.Length) leave data unchanged and
                // the loop would never end, so it is rejected along with undecodable structure.
                if (ber.InvalidStructure == true || ber.Length <= 0)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }
                if (ber.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    // The tag number is cast to the enum and matched against the cases. Numbers
                    // that match no case fall to default and the element is skipped whole, so
                    // unknown context-specific fields are tolerated.
                    NormalModeParameterContextSpesificType contextSpesificType = (NormalModeParameterContextSpesificType)ber.Identifier.TagNumber;
                    switch (contextSpesificType)
                    {
                        case NormalModeParameterContextSpesificType.respondingPresentationSelector:
                            // The sub-parser reads the same element again from data and trims it
                            // on success. The use flag is set only afterwards, so a field that
                            // failed to parse is never marked for encoding.
                            if (!ParseRespondingPresentationSelector(ref message, ref data))
                            {
                                return false;
                            }
                            useRespondingPresentationSelector = true;
                            break;
                        case NormalModeParameterContextSpesificType.presentationContextDefinitionResultList:
                            if (!ParsePresentationContextDefinitionResultList(ref message, ref data))
                            {
                                return false;
                            }
                            usePresentationContextDefinitionResultList= true;
                            break;
                        case NormalModeParameterContextSpesificType.providerReason:
                            if (!ParseProviderReason(ref message, ref data))
                            {
                                return false;
                            }
                            useProviderReason = true;
                            break;
                        default:
                            data = data.Skip(ber.Length).ToList();
                            break;
                    }
                }
                else if (ber.Identifier.Class == Asn1BerClassOfTag.Application)
                {
                    // Application-class tags carry user data, and both the simply and fully
                    // encoded forms go to UserData.Parse with the entire remaining data. The loop
                    // advances past this element only if UserData.Parse trims data through its ref
                    // argument.
                    NormalModeParameterApplicationType applicationType = (NormalModeParameterApplicationType)ber.Identifier.TagNumber;
                    switch (applicationType)
                    {
                        case NormalModeParameterApplicationType.userDataSimplyEncodedData:
                            // A new UserData replaces any earlier one, so if user data appears
                            // twice only the last occurrence is kept.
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
                        default:
                            data = data.Skip(ber.Length).ToList();
                            break;
                    }
                }
                else
                {
                    // Elements of any other class, universal or private, are skipped by their full
                    // length.
                    data = data.Skip(ber.Length).ToList();
                }
            }
            // Reached only when every byte has been consumed. An empty input returns true with
            // nothing set.
            return true;
        }
    }

    /// <summary>
    /// プレゼンテーションコンテキスト識別子リスト
    /// </summary>
    public class PresentationContextIdentifierList
    {
        /// <summary>
        /// プレゼンテーションコンテキスト識別子
        /// </summary>
        public int presentationContextIdentifier { get; set; }
        /// <summary>
        /// 転送構文の名前
        /// </summary>
        public TransferSyntaxName transferSyntaxName { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PresentationContextIdentifierList()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_presentationContextIdentifier"></param>
        /// <param name="_transferSyntaxNameList"></param>
        public PresentationContextIdentifierList(int _presentationContextIdentifier, TransferSyntaxName _transferSyntaxNameList)
        {
            // Both parts are stored as given. GetBytes always writes both, so transferSyntaxName
            // must be non-null before encoding.
            presentationContextIdentifier = _presentationContextIdentifier;
            transferSyntaxName = _transferSyntaxNameList;
        }
        /// <summary>
        /// プレゼンテーションコンテキスト識別子
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesPresentationContextIdentifier()
        {
            // The identifier is written as universal primitive tag 2 (INTEGER) with a single
            // content byte, and the byte cast keeps only its low eight bits. For example, an
            // identifier of 3 becomes the content byte 0x03.
            BER ber = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 2, new List<byte>() { (byte)presentationContextIdentifier });
            return ber.GetBytes();
        }
        /// <summary>
        ///転送構文の名前
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesTransferSyntaxName()
        {
            // The transfer syntax name's own bytes are wrapped in a universal constructed tag 16
            // SEQUENCE, which is the shape ParseTransferSyntaxName checks for.
            BER ber = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, 16, transferSyntaxName.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// バイト変換
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            // The order is fixed: the identifier INTEGER first, then the SEQUENCE. Parse reads
            // them in the same order and fails if they are swapped.
            List<byte> bytes = new List<byte>();
            bytes.AddRange(GetBytesPresentationContextIdentifier());
            bytes.AddRange(GetBytesTransferSyntaxName());
            return bytes;
        }
        /// <summary>
        /// プレゼンテーションコンテキスト識別子
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public  bool ParsePresentationContextIdentifier(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Presentation-context-identifier", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 2, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                // The INTEGER element is read through GetValueInt and stored as the identifier.
                presentationContextIdentifier = ber.GetValueInt();
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// 転送構文の名前
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool ParseTransferSyntaxName(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Transfer-syntax-name-list", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, 16, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                // transferSyntaxName is replaced before its content is parsed. If that parse
                // fails, the field keeps the new, partly filled object and false is returned.
                transferSyntaxName = new TransferSyntaxName();
                // _data holds the SEQUENCE content, so when TransferSyntaxName.Parse trims it the
                // outer data is unaffected. The outer data advances only through the Skip below.
                List<byte> _data = ber.Data;
                if (!transferSyntaxName.Parse(ref message, ref _data))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// パース
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // Unlike the loop parsers, this one is strictly positional. The first element must be
            // the identifier and the second the transfer syntax SEQUENCE, and unknown elements are
            // not skipped.
            string _message = message;
            if (!ParsePresentationContextIdentifier(ref message, ref data))
            {
                return false;
            }
            // The prefix is restored so the second element's path is not appended after the
            // identifier's.
            message = _message;
            if (!ParseTransferSyntaxName(ref message, ref data))
            {
                return false;
            }
            // Any bytes after the two expected elements stay in data and are not checked here.
            return true;
        }
    }

    /// <summary>
    /// 通常制御モードデータの完全な制約
    /// </summary>
    public class NormalModeParametersAr
    {
        /// <summary>
        /// プレゼンテーションコンテキスト識別子リスト
        /// </summary>
        private bool usePresentationContextIdentifierList { get; set; }
        /// <summary>
        /// プレゼンテーションコンテキスト識別子リスト
        /// </summary>
        public PresentationContextIdentifierList presentationContextIdentifierList { get; set; }
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        private bool useUserData { get; set; }
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public UserData userData { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NormalModeParametersAr()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_userData">ユーザーデータ</param>
        public NormalModeParametersAr(UserData _userData)
        {
            // Only user data is flagged, so GetBytes writes just the user data.
            useUserData = true;
            userData = _userData;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NormalModeParametersAr(PresentationContextIdentifierList _presentationContextIdentifierList, UserData _userData)
        {
            // Both flags are set, so GetBytes writes the identifier list followed by the user
            // data. Both arguments must therefore be non-null when encoding.
            usePresentationContextIdentifierList = true;
            presentationContextIdentifierList = _presentationContextIdentifierList;
            useUserData = true;
            userData = _userData;
        }
        /// <summary>
        /// プレゼンテーションコンテキスト識別子リス
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesPresentationContextIdentifierList()
        {
            // The identifier list's two elements, the INTEGER and its SEQUENCE, are wrapped
            // together in a universal constructed tag 16 SEQUENCE.
            BER ber = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, 16, presentationContextIdentifierList.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesUserData()
        {
            // The bytes are appended exactly as UserData.GetBytes returns them, with no wrapper
            // added here.
            return userData.GetBytes();
        }
        /// <summary>
        /// バイト配列
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            // Output order is the identifier list, then the user data, each gated by its private
            // flag. With neither flag set the result is empty.
            List<byte> bytes = new List<byte>();

            if (usePresentationContextIdentifierList)
            {
                bytes.AddRange(GetBytesPresentationContextIdentifierList());
            }
            if (useUserData)
            {
                bytes.AddRange(GetBytesUserData());
            }

            return bytes;
        }
        /// <summary>
        /// プレゼンテーションコンテキスト識別子リス
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        private bool ParsePresentationContextIdentifierList(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Presentation-context-identifier-list", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // The expected tag number comes from the enum value presentationContextIdentifierList,
            // with context-specific class and constructed type. The element's content is then
            // parsed as an identifier followed by a transfer syntax name.
            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)NormalModeParametersArContextSpesificType.presentationContextIdentifierList, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                presentationContextIdentifierList = new PresentationContextIdentifierList();
                List<byte> _data = ber.Data;
                // If parsing fails, the new object stays assigned, but the caller returns false
                // before setting the use flag.
                if (!presentationContextIdentifierList.Parse(ref message, ref _data))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// パース
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool Parse(ref string message, List<byte> data)
        {
            // data is passed by value, not by ref, so the Skip and ToList reassignments below
            // replace only this method's local reference. They do not trim the caller's list.
            string tmpMessage = message;
            while (data.Count > 0)
            {
                BER ber = new BER(data);
                message = tmpMessage;
                // This is the same guard as in NormalModeParametersCpr.Parse: a non-positive
                // length would stop data from shrinking.
                if (ber.InvalidStructure == true || ber.Length <= 0)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }
                if (ber.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    // Among context-specific tags, only presentationContextIdentifierList is
                    // recognised; any other number is skipped by its length.
                    NormalModeParametersArContextSpesificType contextSpesificType = (NormalModeParametersArContextSpesificType)ber.Identifier.TagNumber;
                    switch (contextSpesificType)
                    {
                        case NormalModeParametersArContextSpesificType.presentationContextIdentifierList:
                            if (!ParsePresentationContextIdentifierList(ref message, ref data))
                            {
                                return false;
                            }
                            usePresentationContextIdentifierList = true;
                            break;
                        default:
                            data = data.Skip(ber.Length).ToList();
                            break;
                    }
                }
                else if (ber.Identifier.Class == Asn1BerClassOfTag.Application)
                {
                    // Application tags use the same user data enum as NormalModeParametersCpr.
                    // Both encodings are parsed by UserData.Parse, which must trim the element
                    // from data for the loop to move on.
                    NormalModeParameterApplicationType applicationType = (NormalModeParameterApplicationType)ber.Identifier.TagNumber;
                    switch (applicationType)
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
                        default:
                            data = data.Skip(ber.Length).ToList();
                            break;
                    }
                }
                else
                {
                    // Universal and private class elements are skipped by their full length.
                    data = data.Skip(ber.Length).ToList();
                }
            }
            return true;
        }
    }

    /// <summary>
    /// 結果リスト
    /// </summary>
    public class ResultList
    {
        /// <summary>
        /// 結果
        /// </summary>
        public Result result { get; set; }
        /// <summary>
        /// 転送構文の名前
        /// </summary>
        public TransferSyntaxName transferSyntaxName { get; set; }
        /// <summary>
        /// プロバイダー理由
        /// </summary>
        public providerReasonValue providerReason { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ResultList()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_result"></param>
        /// <param name="_transferSyntaxName"></param>
        /// <param name="_providerReason"></param>
        public ResultList(Result _result, TransferSyntaxName _transferSyntaxName, providerReasonValue _providerReason)
        {
            // GetBytes writes all three fields unconditionally, so result and transferSyntaxName
            // must be non-null before encoding.
            result = _result;
            transferSyntaxName = _transferSyntaxName;
            providerReason = _providerReason;
        }
        /// <summary>
        /// 結果
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesResult()
        {
            // result's bytes become the content of context-specific primitive [0].
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, result.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// 転送構文の名前
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesTransferSyntaxName()
        {
            // The transfer syntax bytes go in context-specific primitive [1].
            // ParseTransferSyntaxName reads them back by passing that content to the
            // TransferSyntaxName constructor.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, transferSyntaxName.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// プロバイダー理由
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesProviderReason()
        {
            // The provider reason enum is converted to int and passed, together with 1, to the BER
            // overload under context-specific primitive [2]. ParseProviderReason reads it back
            // with GetValueInt.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 2, (int)providerReason, 1);
            return ber.GetBytes();
        }
        /// <summary>
        /// バイト配列
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            // The three fields are always emitted as [0], [1], [2] in that order, while Parse
            // accepts them in any order.
            List<byte> bytes = new List<byte>();

            bytes.AddRange(GetBytesResult());
            bytes.AddRange(GetBytesTransferSyntaxName());
            bytes.AddRange(GetBytesProviderReason());

            return bytes;
        }
        /// <summary>
        /// 結果
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool ParseResult(ref string message, ref List<byte> data)
        {
            // There is no path segment or identifier check here. The entire remaining data goes to
            // Result.Parse, which must check the [0] element and trim it from data through the ref
            // argument.
            result = new Result();
            if (!result.Parse(ref message, ref data))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 転送構文の名前
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool ParseTransferSyntaxName(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Transfer-syntax-name", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                // The primitive [1] content is passed whole to the TransferSyntaxName constructor.
                // This differs from PresentationContextIdentifierList, which parses a nested
                // SEQUENCE.
                transferSyntaxName = new TransferSyntaxName(ber.Data);
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        ///  プロバイダー理由
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool ParseProviderReason(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Provider-reason", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string errmsg = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 2, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (errmsg == string.Empty)
            {
                // The integer is cast straight to providerReasonValue, and the cast also accepts
                // values that have no named member.
                providerReason = (providerReasonValue)ber.GetValueInt();
            }
            else
            {
                message = string.Format("{0}: {1}", message, errmsg);
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// パース
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // This loop reads the contents of one result SEQUENCE. A field seen twice is
            // overwritten, so the last occurrence wins, and absent fields keep their previous
            // values.
            string tmpMessage = message;
            while (data.Count > 0)
            {
                BER ber = new BER(data);
                message = tmpMessage;
                // As in the other loops, a non-positive length is rejected because skipping it
                // would never shrink data.
                if (ber.InvalidStructure == true || ber.Length <= 0)
                {
                    message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                    return false;
                }
                if (ber.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    // The tag number is cast to ResultListType. Numbers that match no case are
                    // skipped by their full length.
                    ResultListType resultListType = (ResultListType)ber.Identifier.TagNumber;
                    switch (resultListType)
                    {
                        case ResultListType.result:
                            if (!ParseResult(ref message, ref data))
                            {
                                return false;
                            }
                            break;
                        case ResultListType.transferSyntaxName:
                            if (!ParseTransferSyntaxName(ref message, ref data))
                            {
                                return false;
                            }
                            break;
                        case ResultListType.providerReason:
                            if (!ParseProviderReason(ref message, ref data))
                            {
                                return false;
                            }
                            break;
                        default:
                            data = data.Skip(ber.Length).ToList();
                            break;
                    }
                }
                else
                {
                    // Elements that are not context-specific are skipped by their full length.
                    data = data.Skip(ber.Length).ToList();
                }
            }
            // Empty content returns true with every field left unset, because no field is required
            // to be present.
            return true;
        }
    }
}
