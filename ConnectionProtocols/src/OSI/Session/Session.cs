/*
 * Static helpers for the session layer. SetLength and GetLength write and read the variable-size
 * length field that precedes SPDU bodies and PI/PGI values. The Pack methods assemble Connect,
 * Finish, Abort and Data Transfer SPDUs from parameter and group units, building objects only and
 * producing no bytes themselves.
 */
using System;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Session
{
    public static class Session
    {
        /// <summary>
        /// Values below 255 take one byte. Values of 255 and above take three bytes: a 0xFF marker,
        /// then the value with its high byte first. For example, 254 gives FE, while 300 gives FF
        /// 01 2C.
        /// </summary>
        public static List<byte> SetLength(UInt16 length)
        {
            if (length < 255)
            {
                return new List<byte> { (byte)length };
            }
            else
            {
                return new List<byte> { 0xFF, (byte)((length >> 8) & 0xFF), (byte)(length & 0xFF) };
            }
        }

        /// <summary>
        /// Reads the length field at the start of data and reports its size through count, so the
        /// caller knows how many bytes to skip before the value. For example, FF 01 2C yields 300
        /// with count 3. Null or empty input yields 0 with count 1, and an 0xFF marker with fewer
        /// than three bytes yields 0 with count 3.
        /// </summary>
        public static UInt16 GetLength(ref byte count, List<byte> data)
        {
            if (data == null || data.Count == 0)
            {
                count = 1;
                return 0;
            }
            if (data[0] == 255)
            {
                count = 3;
                if (data.Count < 3)
                {
                    return 0;
                }
                return (UInt16)((UInt16)(data[1] << 8) + data[2]);
            }
            else
            {
                count = 1;
                return data[0];
            }
        }

        public static SpduDataTransfer PackSpduDataTransfer(List<byte> data)
        {
            return new SpduDataTransfer(data);
        }

        /// <summary>
        /// Only duplex is requested here. Because that list is non-empty, the default requirement
        /// set in the SessionUserRequirements constructor is not applied.
        /// </summary>
        public static SpduConnect PackSpduConnect(List<byte> _callingSessionSelector, List<byte> _calledSessionSelector, List<byte> data)
        {
            //заполнение ProtocolOptions
            ProtocolOptions po = new ProtocolOptions(false);//exception report не поддерживаем

            //заполнение VersionNumber
            VersionNumber vn = new VersionNumber(new List<protocolVersion> { protocolVersion.Version2 });

            //заполнение ConnectOrAcceptItem, единица сериализации Group
            ConnectOrAcceptItem coai = new ConnectOrAcceptItem(new List<PI> { po, vn });

            //заполнение SessionRequirements, единица сериализации Parameter
            SessionUserRequirements sr = new SessionUserRequirements(new List<UserRequirements> { UserRequirements.duplex });

            //заполнение CallingSessionSelector, единица сериализации Parameter
            CallingSessionSelector css = new CallingSessionSelector(_callingSessionSelector);

            //заполнение CalledResondingSessionSelector, единица сериализации Parameter
            CalledRespondingSessionSelector crss = new CalledRespondingSessionSelector(_calledSessionSelector);

            //заполнение UserData, единица сериализации Group
            UserData ud = new UserData(data);

            //заполнение SpduConnect(PGI)
            List<PGI> pgiUnits = new List<PGI> { coai, ud };
            //заполнение SpduConnect(PI)
            List<PI> piUnits = new List<PI> { sr, css, crss };
            //заполнение SpduConnect
            SpduConnect Spdu_Connect = new SpduConnect(pgiUnits, piUnits);

            return Spdu_Connect;
        }

        public static SpduFinish PackSpduFinish(List<byte> data)
        {
            //заполнение UserData, единица сериализации Group
            UserData ud = new UserData(data);

            //заполнение SpduFinish(PGI)
            List<PGI> pgiUnits = new List<PGI> { ud };

            //заполнение SpduFinish
            SpduFinish Spdu_Finish = new SpduFinish(pgiUnits);
            return Spdu_Finish;
        }

        /// <summary>
        /// The Transport Disconnect parameter is always built with the same fixed flags; only the
        /// User Data group varies with the data argument.
        /// </summary>
        public static SpduAbort PackSpduAbort(List<byte> data)
        {
            //заполнение TransportDisconnect, единица сериализации Parameter
            TransportDisconnect td = new TransportDisconnect(true, false, true, true, false);

            //заполнение UserData, единица сериализации Group
            UserData ud = new UserData(data);

            //заполнение SpduAbort(PGI)
            List<PGI> pgiUnits = new List<PGI> { ud };
            //заполнение SpduAbort(PI)
            List<PI> piUnits = new List<PI> { td };
            //заполнение SpduAbort
            SpduAbort Spdu_Abort = new SpduAbort(pgiUnits, piUnits);

            return Spdu_Abort;
        }


    }
}
