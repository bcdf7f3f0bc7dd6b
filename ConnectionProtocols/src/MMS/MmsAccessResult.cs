/*
 * Holds an MMS access result as either a data-access error code or an MmsData value, with Type
 * saying which one applies, and converts it to and from BER bytes. Parse reads the tag number of
 * the first element to choose the alternative. It then hands the same untouched data to
 * ParseFailure or to MmsData.Parse, which read the element again and remove what they consumed.
 * Along the way, message builds up a path of element names such as "->MmsAccessResult->Failure",
 * plus the error text at the point where parsing stops. GetBytes dispatches on Type in the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.MMS
{
    public class MmsAccessResult
    {
        public virtual MmsAccessResultType Type { get; set; }

        public MmsDataAccessError failure { get; set; }

        public MmsData success { get; set; }

        public MmsAccessResult() { }

        /// <summary>
        /// Each constructor sets Type to match the value it stores, so GetBytes later picks the
        /// right encoder.
        /// </summary>
        public MmsAccessResult(MmsDataAccessError _failure)
        {
            Type = MmsAccessResultType.failure;
            failure = _failure;
        }

        public MmsAccessResult(MmsData _success)
        {
            Type = MmsAccessResultType.success;
            success = _success;
        }

        public List<byte> GetBytesFailure()
        {
            // The error becomes a context-specific primitive element with tag 0 whose content is
            // the enum's numeric value, which is the form ParseFailure reads back.
            var berFailure = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.ContextSpecific, ASN_1.Asn1BerType.Primitive, 0, (int)failure, 1);
            return berFailure.GetBytes();
        }

        public List<byte> GetBytesSuccess()
        {
            return success.GetBytes();
        }

        public List<byte> GetBytes()
        {
            switch (Type)
            {
                case MmsAccessResultType.failure:
                    return GetBytesFailure();

                case MmsAccessResultType.success:
                    return GetBytesSuccess();                    

                default:
                    // An unset or unrecognised Type yields an empty list rather than an exception.
                    return new List<byte>();
            }
        }

        /// <summary>
        /// data starts at the failure element, a primitive context tag 0 holding the error code.
        /// On success the consumed bytes are removed.
        /// </summary>
        public bool ParseFailure(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Failure", message);
            ASN_1.BER ber = new ASN_1.BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Properties.Localization.Asn1ParseError);
                return false;
            }
            var res = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.ContextSpecific, ASN_1.Asn1BerType.Primitive, 0,
                                                    ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            // A non-empty comparison result is appended to message and stops parsing, so the error
            // code is read only when the identifier check produced no text.
            if( res == string.Empty)
            {
                failure = (MmsDataAccessError)ber.GetValueInt();
            }
            else
            {
                message = string.Format("{0}: {1}", message, res);
                return false;
            }
            // Drops ber.Length bytes from the front, so the caller's list continues after this
            // element.
            data = data.Skip(ber.Length).ToList();

            return true;
        }

        public bool ParseSuccess(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Success", message);
            // A fresh MmsData is created on every parse, so no values from an earlier parse carry
            // over.
            success = new MmsData();
            if (!success.Parse(ref message, ref data))
            {
                return false;
            }

            return true;
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->MmsAccessResult", message);
            ASN_1.BER ber = new ASN_1.BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Properties.Localization.Asn1ParseError);
                return false;
            }

            // The tag number is cast to the enum without a range check, so its value alone steers
            // the switch below.
            Type = (MmsAccessResultType)ber.Identifier.TagNumber;

            switch(Type)
            {
                case MmsAccessResultType.failure:
                    // ParseFailure and MmsData.Parse each read the element itself and consume it.
                    if (!ParseFailure(ref message, ref data))
                    {
                        return false;
                    }
                    break;

                // Any tag number other than the failure value, including ones with no enum name,
                // is passed to MmsData.Parse.
                default: // success
                    if(!ParseSuccess(ref message, ref data))
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }
    }
}
