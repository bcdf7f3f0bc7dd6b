/*
 * Encodes and decodes the Read confirmed-service response as BER. The wire form is a constructed
 * context tag numbered by Type, holding an optional constructed context tag [0] with the variable
 * access specification and a required constructed context tag [1] with the list of access results.
 * GetBytes writes [0] only when variableAccessSpecification is set, then writes [1]. Parse looks
 * at the first inner element's tag number to decide whether [0] is present, then requires [1]. The
 * parse methods share a message breadcrumb and return false on failure with the reason appended.
 * On success they advance the byte list past what they consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.MMS
{
    public class ReadResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type { get { return ConfirmedServiceResponseType.read; } }

        /// <summary>
        /// Optional: when null, GetBytes omits the [0] element; ParseVariableAccessSpecification
        /// creates a new instance when [0] is present.
        /// </summary>
        public MmsVariableAccessSpecification variableAccessSpecification{ get; set; }
        /// <summary>
        /// Enumerated by GetBytesListOfAccessResult, so it must be set before encoding;
        /// ParseListOfAccessResult replaces it with a fresh list.
        /// </summary>
        public List<MmsAccessResult> listOfAccessResult { get; set; }

        public ReadResponse()
        {

        }

        /// <summary>
        /// Leaves variableAccessSpecification null, so encoding produces only the [1] list inside
        /// the outer tag.
        /// </summary>
        public ReadResponse(
                List<MmsAccessResult> _listOfAccessResult)
        {
            listOfAccessResult = _listOfAccessResult;
        }

        #region BER parameters

        /// <summary>
        /// Returns an empty list when there is no specification, so GetBytes can append the result
        /// unconditionally.
        /// </summary>
        private List<byte> GetBytesVariableAccessSpecification()
        {
            if (variableAccessSpecification == null)
                return new List<byte>();

            var tag = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Constructed,
                0,
                variableAccessSpecification.GetBytes());

            return tag.GetBytes();
        }

        /// <summary>
        /// Concatenates each access result's own encoding in list order inside constructed context
        /// tag [1]; an empty list yields [1] with no content.
        /// </summary>
        private List<byte> GetBytesListOfAccessResult()
        {
            var list = new List<byte>();
            foreach (var accessResult in listOfAccessResult)
                list.AddRange(accessResult.GetBytes());

            var tag = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Constructed,
                1,
                list);

            return tag.GetBytes();
        }

        #endregion
        #region GetBytes

        /// <summary>
        /// ReadResponse
        /// </summary>
        public override List<byte> GetBytes()
        {
            // Writes [0] before [1], which is the order Parse expects.
            var resBytes = new List<byte>();
            resBytes.AddRange(GetBytesVariableAccessSpecification());
            resBytes.AddRange(GetBytesListOfAccessResult());

            var resp = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                ASN_1.Asn1BerType.Constructed,
                                (int)Type, resBytes);
            return resp.GetBytes();
        }

        #endregion
        #region Parse arguments

        public bool ParseVariableAccessSpecification(ref string message, ref List<byte> data)
        {
            // Parse calls this only after it sees tag number 0 first; the identifier check here
            // also verifies the class and the constructed type.
            message = $"{message}->VariableAccessSpecification";
            var tag = new ASN_1.BER(data);
            if (tag.InvalidStructure) // + Внутренняя ошибка
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}"; // + Неопознанный тип ошибки
                return false;
            }

            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                                    ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                    ASN_1.Asn1BerType.Constructed,
                                                    0,
                                                    tag.Identifier.Class,
                                                    tag.Identifier.Type,
                                                    tag.Identifier.TagNumber);
            if (checkCompareIdentifier == String.Empty)
            {
                // Created before parsing, so on failure the property holds a partly parsed
                // instance.
                variableAccessSpecification = new MmsVariableAccessSpecification();
                var dataCopy = tag.Data;
                if (!variableAccessSpecification.Parse(ref message, ref dataCopy))
                    return false;
            }
            else
            {
                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                return false;
            }

            // Advances data past the whole [0] element, so the caller continues at [1].
            data = data.Skip(tag.Length).ToList(); // Установить начало данных на исходную позицую + смещение в результате десериализации                        
            return true;
        }

        /// <summary>
        /// Parses one access result from the front of data and appends it. listOfAccessResult must
        /// already exist, which ParseListOfAccessResult ensures. This method does not move data
        /// itself; it passes data by reference to MmsAccessResult.Parse.
        /// </summary>
        public bool ParseAccessResult(ref string message, ref List<byte> data)
        {
            var mmsAccessResult = new MmsAccessResult();
            if (!mmsAccessResult.Parse(ref message, ref data))
                return false;
            listOfAccessResult.Add(mmsAccessResult);
            return true;
        }

        public bool ParseListOfAccessResult(ref string message, ref List<byte> data)
        {
            // Saved so that each access result starts from this breadcrumb, rather than the
            // previous result's additions.
            var savedMessage = $"{message}->ListOfAccessResult";
            message = savedMessage;
            var tag = new ASN_1.BER(data);
            if (tag.InvalidStructure) // + Внутренняя ошибка
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}"; // + Неопознанный тип ошибки
                return false;
            }

            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                                    ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                    ASN_1.Asn1BerType.Constructed,
                                                    1,
                                                    tag.Identifier.Class,
                                                    tag.Identifier.Type,
                                                    tag.Identifier.TagNumber);
            if (checkCompareIdentifier == String.Empty)
            {
                // Created fresh each time, so results from an earlier parse are not kept.
                listOfAccessResult = new List<MmsAccessResult>();
                var dataCopy = tag.Data;

                // Runs until the [1] content is fully consumed; an empty [1] gives an empty list,
                // and a failing result aborts with data not advanced.
                while (dataCopy.Count > 0)
                {
                    message = savedMessage;
                    if (!ParseAccessResult(ref message, ref dataCopy))
                        return false;
                }
            }
            else
            {
                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                return false;
            }

            // Moves data past the entire [1] element as measured by tag.Length.
            data = data.Skip(tag.Length).ToList(); // Установить начало данных на исходную позицую + смещение в результате десериализации                
            return true;
        }

        #endregion
        #region Parse

        /// <summary>
        /// Unwraps the outer element, parses the optional [0] and the required [1] from its
        /// content, and only then advances data past the outer element.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            // The child parsers extend message, so it is reset to this value between them to keep
            // sibling names from stacking.
            var savedMessage = $"{message}->ReadResponse";
            message = savedMessage;
            var resp = new ASN_1.BER(data);
            if (resp.InvalidStructure) // + Внутренняя ошибка
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}"; // + Неопознанный тип ошибки
                return false;
            }

            // Parsing works on the outer element's content, leaving data untouched until every
            // step succeeds.
            var dataCopy = resp.Data;

            // The branch depends on the first inner tag number, not on the outer tag.
            var first = new ASN_1.BER(dataCopy);
            // An unreadable first element skips [0] here and is reported by
            // ParseListOfAccessResult instead; content that starts with [1] goes straight to the
            // list.
            if(!first.InvalidStructure && first.Identifier.TagNumber == 0)
                if (!ParseVariableAccessSpecification(ref message, ref dataCopy))
                    return false;

            message = savedMessage;
            if (!ParseListOfAccessResult(ref message, ref dataCopy))
                return false;

            // Any bytes left in dataCopy after [1] are not checked.
            data = data.Skip(resp.Length).ToList(); // Установить начало данных на исходную позицую + смещение в результате десериализации                        
            return true;
        }

        #endregion
    }
}
