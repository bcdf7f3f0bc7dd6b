/*
 * Encodes and decodes the GetNameList confirmed-service response as BER. The wire form is a
 * constructed context tag numbered by Type, wrapping a constructed context tag [0] that holds the
 * list of identifiers and a primitive context tag [1] that holds the moreFollows flag. GetBytes
 * builds the two inner elements and then wraps them. Parse unwraps the outer tag and passes its
 * content to ListOfIdentifierParse, then to MoreFollowsParse when bytes remain. Each parse step
 * adds its name to the message breadcrumb. On failure it returns false with the reason appended;
 * on success it advances the shared byte list past the element it read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.MMS
{
    public class GetNameListResponse : ConfirmedServiceResponse
    {

        public override ConfirmedServiceResponseType Type { get { return ConfirmedServiceResponseType.getNameList; } }

        /// <summary>
        /// Set by the parameterized constructor or replaced by ListOfIdentifierParse; GetBytes
        /// enumerates it, so it must be set before encoding.
        /// </summary>
        public List<MmsIdentifier> listOfIdentifier { get; set; }
        /// <summary>
        /// Null after the parameterless constructor until set or parsed; Parse leaves it unchanged
        /// when the content ends after the identifier list.
        /// </summary>
        public MmsBoolean moreFollows { get; set; }

        /// <summary>
        /// Used before Parse, which fills the properties from received bytes.
        /// </summary>
        public GetNameListResponse()
        {

        }

        public GetNameListResponse(
                List<MmsIdentifier> _listOfIdentifier,
                bool _moreFollows)
        {
            listOfIdentifier = _listOfIdentifier;
            // Wraps the plain bool so MoreFollowsGetBytes can read it through Value.
            moreFollows = new MmsBoolean(_moreFollows);
        }

        #region BER arguments

        /// <summary>
        /// Concatenates each identifier's universal-tag encoding in list order and wraps the result
        /// in constructed context tag [0]; an empty list yields the tag with empty content.
        /// </summary>
        private List<byte> ListOfIdentifierGetBytes()
        {
            var list = new List<byte>();
            foreach (var identifier in listOfIdentifier)
                list.AddRange(identifier.UniversalGetBytes());

            var tag = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Constructed,
                0,
                list);

            return tag.GetBytes();
        }

        /// <summary>
        /// Encodes moreFollows as primitive context tag 1 holding one byte, 0 or 1.
        /// </summary>
        private List<byte> MoreFollowsGetBytes()
        {
            var tag = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Primitive,
                1,
                Convert.ToByte(moreFollows.Value),
                1);

            return tag.GetBytes();
        }

        #endregion
        #region GetBytes

        /// <summary>
        /// GetNameListResponse
        /// </summary>
        public override List<byte> GetBytes()
        {
            var resBytes = new List<byte>();

            resBytes.AddRange(ListOfIdentifierGetBytes());
            resBytes.AddRange(MoreFollowsGetBytes());

            // The inner elements go in the order list, then flag, which is the order Parse
            // expects; the outer tag number is the enum value of Type.
            var resp = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                ASN_1.Asn1BerType.Constructed,
                                (int)Type, resBytes);
            return resp.GetBytes();
        }

        #endregion
        #region Parse arguments

        public bool ListOfIdentifierParse(ref string message, ref List<byte> data)
        {
            // Extends the breadcrumb, so a failure reads like
            // ...->GetNameListResponse->ListOfIdentifier: reason.
            message = $"{message}->ListOfIdentifier";
            // Kept so that each identifier starts from the same breadcrumb, rather than stacking
            // on the previous identifier's additions.
            var savedMessage = message;
            var tag = new ASN_1.BER(data);
            if (tag.InvalidStructure) // + Внутренняя ошибка
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}"; // + Неопознанный тип ошибки
                return false;
            }

            // CompareIdentifier returns an empty string on a match and otherwise a mismatch
            // description, which is appended to message below.
            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                                    ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                    ASN_1.Asn1BerType.Constructed,
                                                    0,
                                                    tag.Identifier.Class,
                                                    tag.Identifier.Type,
                                                    tag.Identifier.TagNumber);
            if (checkCompareIdentifier == String.Empty)
            {
                // Parses only inside the tag's content, so the outer data is advanced once at the
                // end rather than once per identifier.
                var dataCopy = tag.Data;
                // Replaced rather than appended to, so a reused instance does not keep identifiers
                // from an earlier parse.
                listOfIdentifier = new List<MmsIdentifier>();

                // The loop stops only when every content byte has been consumed by UniversalParse
                // calls; an empty [0] yields an empty list.
                while (dataCopy.Count > 0)
                {
                    message = savedMessage;
                    var mmsIdentifier = new MmsIdentifier();
                    // A failing identifier aborts the whole parse, leaving listOfIdentifier partly
                    // filled and data not advanced.
                    if (!mmsIdentifier.UniversalParse(ref message, ref dataCopy)) // + Внутренняя ошибка
                        return false;
                    listOfIdentifier.Add(mmsIdentifier);
                };
            }
            else
            {
                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                return false;
            }

            // Advances past the entire [0] element as measured by tag.Length, leaving data at the
            // next sibling, such as the [1] flag.
            data = data.Skip(tag.Length).ToList(); // Установить начало данных на исходную позицую + смещение в результате десериализации                        
            return true;
        }

        /// <summary>
        /// Follows the same pattern as ListOfIdentifierParse for primitive context tag [1], handing
        /// that tag's content to MmsBoolean.Parse.
        /// </summary>
        public bool MoreFollowsParse(ref string message, ref List<byte> data)
        {
            message = $"{message}->MoreFollows";
            var tag = new ASN_1.BER(data);
            if (tag.InvalidStructure) // + Внутренняя ошибка
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}"; // + Неопознанный тип ошибки
                return false;
            }

            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                                    ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                    ASN_1.Asn1BerType.Primitive,
                                                    1,
                                                    tag.Identifier.Class,
                                                    tag.Identifier.Type,
                                                    tag.Identifier.TagNumber);
            if (checkCompareIdentifier == String.Empty)
            {
                var dataCopy = tag.Data;
                // A new instance replaces any earlier flag; if its Parse fails, the property keeps
                // that partly parsed instance.
                moreFollows = new MmsBoolean();
                if (!moreFollows.Parse(ref message, ref dataCopy)) // + Внутренняя ошибка
                    return false;
            }
            else
            {
                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                return false;
            }

            // On success, moves data past the whole [1] element.
            data = data.Skip(tag.Length).ToList(); // Установить начало данных на исходную позицую + смещение в результате десериализации                        
            return true;
        }

        #endregion
        #region Parse

        /// <summary>
        /// Validates the outer constructed tag numbered by Type, then parses its content in order:
        /// the [0] list is required, and the [1] flag is read only when bytes remain.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            // The child parsers extend message, so it is reset to this value before each one to
            // stop sibling names from accumulating.
            var savedMessage = $"{message}->GetNameListResponse";
            message = savedMessage;
            var resp = new ASN_1.BER(data);
            if (resp.InvalidStructure) // + Внутренняя ошибка
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}"; // + Неопознанный тип ошибки
                return false;
            }

            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                ASN_1.Asn1BerType.Constructed,
                                                (int)Type,
                                                resp.Identifier.Class,
                                                resp.Identifier.Type,
                                                resp.Identifier.TagNumber);
            if (checkCompareIdentifier == String.Empty)
            {
                var dataCopy = resp.Data;

                message = savedMessage;
                if (!ListOfIdentifierParse(ref message, ref dataCopy))
                    return false;

                // An encoding that ends right after the list is accepted without a moreFollows
                // element.
                if (dataCopy.Count > 0)
                {
                    message = savedMessage;
                    if (!MoreFollowsParse(ref message, ref dataCopy))
                        return false;
                }
            }
            else
            {
                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                return false;
            }

            // Consumes the whole response element; any bytes left in dataCopy after the flag are
            // not checked.
            data = data.Skip(resp.Length).ToList(); // Установить начало данных на исходную позицую + смещение в результате десериализации                        
            return true;
        }

        #endregion
    }
}
