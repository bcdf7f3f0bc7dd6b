/*
 * Event argument wrappers for three transport PDUs: error, disconnect request and connect confirm.
 * Each stores the PDU passed to its constructor in a private field and exposes it through a getter
 * only, so handlers can read it but not replace it.
 */
using System;

namespace Connection.Protocols.OSI.Transport
{
    public class ErrorPduEventArgs : EventArgs
    {
        private CotpER _cotpER;


        public CotpER cotpER
        {
            get
            {
                return _cotpER;
            }
        }

        public ErrorPduEventArgs(CotpER er) : base()
        {
            _cotpER = er;
        }
    }

    public class DisconnectRequestEventArgs : EventArgs
    {
        private CotpDR _cotpDR;


        public CotpDR cotpDR
        {
            get
            {
                return _cotpDR;
            }
        }

        public DisconnectRequestEventArgs(CotpDR dr) : base()
        {
            _cotpDR = dr;
        }
    }

    public class ConnectConfirmEventArgs : EventArgs
    {
        private CotpCC _cotpCC;


        public CotpCC cotpCC
        {
            get
            {
                return _cotpCC;
            }
        }

        public ConnectConfirmEventArgs(CotpCC cc) : base()
        {
            _cotpCC = cc;
        }
    }

}
