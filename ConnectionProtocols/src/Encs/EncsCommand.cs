/*
 * Bundles a command code, a CaseOfTransmition value and a payload array; the byte-wide code is
 * widened to UInt16 and, like the cause, fixed at construction, while Data stays a public field.
 */
using Connection.Protocols.IEC101;
using System;

namespace Connection.Protocols.Encs {
    public class EncsCommand {
        public EncsCommand(Byte command, CaseOfTransmition cot, Byte[] data) {
            this.Command = command;
            this.COT = cot;
            this.Data = data;
        }

        public UInt16 Command {
            get;
            private set;
        }

        public CaseOfTransmition COT {
            get;
            private set;
        }

        public Byte[] Data;
    }
}
