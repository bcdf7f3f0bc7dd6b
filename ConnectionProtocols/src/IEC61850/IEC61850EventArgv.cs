/*
 * Defines one EventArgs subclass per MMS message or response type, so code that raises events can
 * pass the received object to listeners through the standard .NET event pattern. Each class takes
 * its object in the constructor, keeps it in a single private field and hands it back unchanged
 * from a get-only property; nothing here validates or parses it. The classes share no state, and
 * the only order required is construction before the getter is read.
 */
using Connection.Protocols.MMS;
using System;

namespace Connection.Protocols.IEC61850
{
    /// <summary>
    /// Carries one decoded message to listeners. Every event data class here holds its message in a
    /// private field, with a getter only, so listeners cannot replace it.
    /// </summary>
    public class ReadResponseEventArgs:EventArgs
    {
        /// <summary>
        /// Written only by the constructor; with no setter, the reference listeners read is fixed
        /// for the life of the event data object.
        /// </summary>
        private ReadResponse _readResponse;
        public ReadResponse readResponse
        {
            get
            {
                return _readResponse;
            }
        }
        /// <summary>
        /// The reference is stored as given; null is not checked, and whatever was passed in is
        /// what the getter returns.
        /// </summary>
        public ReadResponseEventArgs(ReadResponse read)
        {
            _readResponse = read;
        }
    }


    public class GetVariableAccessAttributesResponseEventArgs : EventArgs
    {
        /// <summary>
        /// Set once by the constructor; a null passed in reaches listeners as null through
        /// getVariableAccessAttributes.
        /// </summary>
        private GetVariableAccessAttributesResponse _getVariableAccessAttributes;
        public GetVariableAccessAttributesResponse getVariableAccessAttributes
        {
            get
            {
                return _getVariableAccessAttributes;
            }
        }
        /// <summary>
        /// No check is made on gvaa before it is stored.
        /// </summary>
        public GetVariableAccessAttributesResponseEventArgs(GetVariableAccessAttributesResponse gvaa)
        {
            _getVariableAccessAttributes = gvaa;
        }
    }

    public class GetNameListResponseEventArgs:EventArgs
    {
        /// <summary>
        /// Same pattern as the two classes above: assigned once, read through a lower-case property
        /// named after the type.
        /// </summary>
        private GetNameListResponse _getNameListResponse;
        public GetNameListResponse getNameListResponse
        {
            get
            {
                return _getNameListResponse;
            }
        }
        public GetNameListResponseEventArgs(GetNameListResponse gnl)
        {
            _getNameListResponse = gnl;
        }
    }

    public class ConfirmedResponseEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the confirmed response message; the confirmed error message has its own class
        /// below with its own property name, confirmedError.
        /// </summary>
        private ConfirmedResponsePdu _confirmedResponse;
        public ConfirmedResponsePdu confirmedResponse
        {
            get
            {
                return _confirmedResponse;
            }
        }
        public ConfirmedResponseEventArgs(ConfirmedResponsePdu pdu)
        {
            _confirmedResponse = pdu;
        }
    }
    public class ConfirmedErrorEventArgs : EventArgs
    {
        private ConfirmedErrorPdu _confirmedError;
        public ConfirmedErrorPdu confirmedError
        {
            get{return _confirmedError;}
        }
        /// <summary>
        /// The error message is stored as given, without checking for null.
        /// </summary>
        public ConfirmedErrorEventArgs(ConfirmedErrorPdu pdu)
        {
            _confirmedError = pdu;
        }
    }
    public class UnconfirmedEventArgs:EventArgs
    {
        private UnconfirmedPdu _unconfirmed;
        /// <summary>
        /// This property name starts upper-case, unlike most classes here, so listener code must
        /// use Unconfirmed exactly.
        /// </summary>
        public UnconfirmedPdu Unconfirmed
        {
            get { return _unconfirmed; }
        }
        public UnconfirmedEventArgs(UnconfirmedPdu pdu)
        {
            _unconfirmed = pdu;
        }
    }
    public class RejectEventArgs : EventArgs
    {
        private RejectPdu _reject;
        /// <summary>
        /// Also upper-case, Reject, like Unconfirmed; the remaining properties start lower-case.
        /// </summary>
        public RejectPdu Reject
        {
            get { return _reject; }
        }
        public RejectEventArgs(RejectPdu pdu)
        {
            _reject = pdu;
        }
    }
    public class CancelRequestEventArgs : EventArgs
    {
        private CancelRequestPdu _cancelRequest;
        public CancelRequestPdu cancelRequest
        {
            get { return _cancelRequest; }
        }
        /// <summary>
        /// The cancel request, response and error messages each get a separate class, so a
        /// listener's argument type shows which of the three it received.
        /// </summary>
        public CancelRequestEventArgs(CancelRequestPdu pdu)
        {
            _cancelRequest = pdu;
        }
    }
    public class CancelResponseEventArgs : EventArgs
    {
        private CancelResponsePdu _cancelResponse;
        public CancelResponsePdu cancelResponse
        {
            get { return _cancelResponse; }
        }
        public CancelResponseEventArgs(CancelResponsePdu pdu)
        {
            _cancelResponse = pdu;
        }
    }
    public class InitiateRequestEventArgs : EventArgs
    {
        private InitiateRequestPdu _initiateRequest;
        public InitiateRequestPdu initiateRequest
        {
            get{return _initiateRequest;}
        }
        /// <summary>
        /// Stored without checks; initiateRequest returns this same reference.
        /// </summary>
        public InitiateRequestEventArgs(InitiateRequestPdu pdu)
        {
            _initiateRequest = pdu;
        }
    }
    public class InitiateResponseEventArgs : EventArgs
    {
        private InitiateResponsePdu _initiateResponse;
        public InitiateResponsePdu initiateResponse
        {
            get { return _initiateResponse; }
        }
        public InitiateResponseEventArgs(InitiateResponsePdu pdu)
        {
            _initiateResponse = pdu;
        }
    }

    /// <summary>
    /// It holds a ConcludeResponsePdu; listeners receive that type through the concludeResponse
    /// property.
    /// </summary>
    public class InitiateErrorEventArgs : EventArgs
    {
        private ConcludeResponsePdu _concludeResponse;
        public ConcludeResponsePdu concludeResponse
        {
            get { return _concludeResponse; }
        }
        /// <summary>
        /// The parameter type is ConcludeResponsePdu, so only that type can be passed to this
        /// class, not an initiate message type.
        /// </summary>
        public InitiateErrorEventArgs(ConcludeResponsePdu pdu)
        {
            _concludeResponse = pdu;
        }
    }

    public class ConcludeRequestEventArgs : EventArgs
    {
        private ConcludeRequestPdu _concludeRequestPdu;
        /// <summary>
        /// Unlike the other properties, this name keeps the Pdu suffix, concludeRequestPdu, so code
        /// that reads it must use that spelling.
        /// </summary>
        public ConcludeRequestPdu concludeRequestPdu
        {
            get { return _concludeRequestPdu; }
        }
        public ConcludeRequestEventArgs(ConcludeRequestPdu pdu)
        {
            _concludeRequestPdu = pdu;
        }
    }
    
    /// <summary>
    /// The held ConcludeErrorPdu encodes the concludeErrorPDU tag when its GetBytes is called.
    /// </summary>
    public class ConcludeErrorEventArgs : EventArgs
    {
        private ConcludeErrorPdu _concludeError;
        public ConcludeErrorPdu concludeError
        {
            get { return _concludeError; }
        }
        /// <summary>
        /// The pdu reference is kept as passed; encoding happens only if a listener calls GetBytes
        /// on it.
        /// </summary>
        public ConcludeErrorEventArgs(ConcludeErrorPdu pdu)
        {
            _concludeError = pdu;
        }
    }

    public class CancelErrorEventArgs : EventArgs
    {
        private CancelErrorPdu _cancelError;
        public CancelErrorPdu cancelError
        {
            get { return _cancelError; }
        }
        /// <summary>
        /// Assigned once here and never again, because the class has no other member that writes
        /// _cancelError.
        /// </summary>
        public CancelErrorEventArgs(CancelErrorPdu pdu)
        {
            _cancelError = pdu;
        }
    }
    
    public class ConfirmedRequestEventArgs : EventArgs
    {
        private ConfirmedRequestPdu _confirmedRequest;
        /// <summary>
        /// The getter returns the field directly, so every read gives the reference passed to the
        /// constructor.
        /// </summary>
        public ConfirmedRequestPdu confirmedRequest
        {
            get
            {
                return _confirmedRequest;
            }
        }
        public ConfirmedRequestEventArgs(ConfirmedRequestPdu pdu)
        {
            _confirmedRequest = pdu;
        }
    }
    /// <summary>
    /// Holds the same message type as InitiateErrorEventArgs; only the event data class tells the
    /// two apart.
    /// </summary>
    public class ConcludeResponseEventArgs : EventArgs
    {
        private ConcludeResponsePdu _concludeResponse;
        public ConcludeResponsePdu concludeResponse
        {
            get { return _concludeResponse; }
        }
        /// <summary>
        /// Takes the same ConcludeResponsePdu type as InitiateErrorEventArgs and stores it the same
        /// way, as given and without checks.
        /// </summary>
        public ConcludeResponseEventArgs(ConcludeResponsePdu pdu)
        {
            _concludeResponse = pdu;
        }
    }
}
