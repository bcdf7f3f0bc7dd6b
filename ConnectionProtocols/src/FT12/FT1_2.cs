using System;
using System.Timers;
using System.Collections.Generic;
using Es.IO.Usb;
using Connection.ConnectionServices;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Properties;

namespace Connection.Protocols.FT12
{
    /// <summary>
    /// FT1.2 framing on top of a serial connection, building and checking fixed-length and
    /// variable-length frames.
    /// </summary>
    public class FT1_2 : Protocol
    {
        private FT12Settings _ft12Settings;
        public FT12Settings ft12Settings { get { return _ft12Settings; } set { _ft12Settings = value; } }

        protected FT1_2() : base(new SerialConnectionService())
        {
            ft12Settings = new FT12Settings();
        }

        public FT12Packet GetPacket(byte functionCode, byte[] address, byte[] data)
        {
            // Создание кадра c переменной длиной полей.
            return new FT12Packet(new ControlByte(true, functionCode), (byte)address.Length, address, data);
        }

        public FT12Packet GetPacket(byte functionCode, byte[] address)
        {
            // Создание кадра c постоянной длиной полей.
            return new FT12Packet(new ControlByte(true, functionCode), (byte)address.Length, address);
        }

        public override int FindStartPacket(byte[] data, int index)
        {
            return FT12Packet.AnalyzeStartPacket(data, index);
        }

        public override PacketResult AnalyzePacket(byte[] data)
        {
            return FT12Packet.AnalyzePacket(ft12Settings.AddressChannelLevelLength, data);
        }

        /// <summary>
        /// Produces the control byte for the next frame. Codes 3, 10 and 11 set FCV and toggle FCB
        /// relative to the previous frame when that frame also had FCV set; all other codes send
        /// FCB and FCV as 0.
        /// </summary>
        public ControlByte GetNextControlByte(ControlByte lastControlByte, byte functionCode)
        {
            ControlByte ncb = new ControlByte(true, functionCode);

            if (lastControlByte == null) return new ControlByte(true, functionCode); //кадр без сохранения нумерации
            if (ncb.FCV == false) return new ControlByte(true, functionCode); //кадр без сохранения нумерации

            // Example: previous frame FCV=1, FCB=1 gives FCB=0 on the next frame. If the previous
            // frame had FCV=0, FCB starts at 1.
            return new ControlByte(ncb.PRM, (lastControlByte.FCV == true) ? (!lastControlByte.FCB) : (ncb.FCB), ncb.FCV, functionCode);
        }

        protected override void PacketReceived(byte[] data)
        {
        }

        public override void Stop()
        {
        }

        protected override void Disconnected()
        {
        }

        /// <summary>
        /// The checksum is the sum of the bytes modulo 256; the ushort accumulator can wrap when a
        /// run is long, but only the low byte is kept.
        /// </summary>
        public static byte ControlSum(byte[] data, int startIndex, int length)
        {
            ushort retVal = 0;
            for (int i = startIndex; i < startIndex + length; i++)
                retVal += data[i];
            return (byte)(retVal);
        }
    }

    public class ControlByte
    {
        public bool PRM;                // Бит направления (0 - от вторичной станции к первичной; 1 - от первичной к вторичной)
        public bool FCB;                // В посылке от первичной станции - бит счетчика кадров, в квитанции от вторичной - бит разрешения доступа.
        public bool FCV;                // В посылке - бит действительности счетчика кадров, в квитанции - бит, указывающий, запрошены ли данные.
        public byte FunctionCode;       // Код функции

        public ControlByte()
        {
            PRM = false;
            FCB = false;
            FCV = false;
            FunctionCode = 0;
        }

        public ControlByte(bool prm, byte functionCode)
        {
            PRM = prm;

            // Only these function codes use frame count validation.
            switch (functionCode)
            {
                case 3:
                case 10:
                case 11:
                    FCB = true;
                    FCV = true;
                    break;
                default:
                    FCB = false;
                    FCV = false;
                    break;
            }

            FunctionCode = functionCode;
        }

        public ControlByte(bool prm, bool fcb, bool fcv, byte functionCode)
        {
            PRM = prm;
            FCB = fcb;
            FCV = fcv;
            FunctionCode = functionCode;
        }

        /// <summary>
        /// Bit 7 is not read, so the control byte survives a round trip only through bits 0 to 6.
        /// </summary>
        public ControlByte(byte controlByte)
        {
            PRM = Convert.ToBoolean((controlByte >> 6) & 0x01);
            FCB = Convert.ToBoolean((controlByte >> 5) & 0x01);
            FCV = Convert.ToBoolean((controlByte >> 4) & 0x01);
            FunctionCode = Convert.ToByte(controlByte & 0x0F);
        }

        public byte GetByte()
        {
            byte controlByte = 0;

            controlByte += (byte)(Convert.ToInt32(PRM) << 6);
            controlByte += (byte)(Convert.ToInt32(FCB) << 5);
            controlByte += (byte)(Convert.ToInt32(FCV) << 4);
            controlByte += FunctionCode;

            return controlByte;
        }
    }

    public class FT12Packet : IPacket
    {
        private const byte VariableLengthPacketHeader = 0x68;
        private const byte FixedLengthPacketHeader = 0x10;
        private const byte EndOfPacket = 0x16;

        public byte header;
        public ControlByte controlByte;
        public byte addressLength;
        public byte[] address;
        public byte[] userData;

        public FT12Packet(ControlByte cb, byte addrLength, byte[] addr)
        {
            // Создание кадра c постоянной длиной полей.
            header = FixedLengthPacketHeader;
            controlByte = cb;
            addressLength = addrLength;
            address = addr;
            userData = new byte[0];
        }

        public FT12Packet(ControlByte cb, byte addrLength, byte[] addr, byte[] data)
        {
            // Создание кадра c переменной длиной полей.
            header = VariableLengthPacketHeader;
            controlByte = cb;
            addressLength = addrLength;
            address = addr;
            userData = data;
        }

        public FT12Packet(byte addrLength, byte[] data)
        {
            addressLength = addrLength;
            if (data == null) { EmptyFT12Packet(); return; }
            if (data.Length == 0) { EmptyFT12Packet(); return; }

            byte headerByte = data[0];
            switch (headerByte)
            {
                case FixedLengthPacketHeader:
                    {
                        // Длина пакета с постоянной длиной полей должна равняться 4+L
                        if (data.Length != 4 + addrLength) { EmptyFT12Packet(); return; }
                        // Проверка окончания кадра (с постоянной длиной полей)
                        if (data[data.Length - 1] != EndOfPacket) { EmptyFT12Packet(); return; }
                        // Проверка корректности суммы данных кадра (с постоянной длиной полей)
                        if (data[data.Length - 2] != FT1_2.ControlSum(data, 1, data.Length - 3)) { EmptyFT12Packet(); return; }

                        header = FixedLengthPacketHeader;
                        controlByte = new ControlByte(data[1]);
                        address = new byte[addrLength];
                        for (int i = 0; i < addrLength; i++)
                        {
                            address[i] = data[i + 2];
                        }
                        userData = new byte[0];
                        break;
                    }
                case VariableLengthPacketHeader:
                    {
                        // Offset where user data begins: 68 L L 68, the control byte, then the
                        // address.
                        int ftLength = 5 + addrLength;

                        // Минимальная длина пакета 8 байт
                        if (data.Length < 8) { EmptyFT12Packet(); return; }
                        // Кадр должен вмещать управляющее поле, адрес, контрольную сумму и конец кадра
                        if (data.Length < ftLength + 2) { EmptyFT12Packet(); return; }
                        // Проверка окончания кадра (с переменной длиной полей)
                        if (data[data.Length - 1] != EndOfPacket) { EmptyFT12Packet(); return; }
                        // Поле длины должно присутствовать дважды
                        if (data[1] != data[2]) { EmptyFT12Packet(); return; }
                        // Длина должна равняться длине пакета минус служебные байты
                        if (data[1] != data.Length - 6) { EmptyFT12Packet(); return; }
                        // Второй байт заголовка указывает начало кадра с переменной длиной полей
                        if (data[3] != VariableLengthPacketHeader) { EmptyFT12Packet(); return; }
                        // Проверка корректности суммы данных кадра (с переменной длиной полей)
                        if (data[data.Length - 2] != FT1_2.ControlSum(data, 4, data[1])) { EmptyFT12Packet(); return; }

                        header = VariableLengthPacketHeader;
                        controlByte = new ControlByte(data[4]);
                        address = new byte[addrLength];
                        for (int i = 0; i < addrLength; i++)
                        {
                            address[i] = data[i + 5];
                        }

                        // Example: a 1-byte address and a 12-byte frame give 12 - 8 = 4 bytes of
                        // user data.
                        int userDataLength = data.Length - (ftLength + 2);
                        userData = new byte[userDataLength];
                        for (int i = 0; i < userDataLength; i++)
                        {
                            userData[i] = data[i + ftLength];
                        }
                        break;
                    }
                default:
                    {
                        EmptyFT12Packet();
                        break;
                    }
            }
        }

        public FT12Packet Clone()
        {
            // Cloning goes through serialisation, so a clone comes back empty if the packet does
            // not re-encode to a valid frame.
            return new FT12Packet(addressLength, GetBytes());
        }

        public void EmptyFT12Packet()
        {
            header = 0;
            controlByte = new ControlByte(false, false, false, 0);
            address = new byte[0];
            // An empty packet has null userData, so consumers must check for null as well as for
            // zero length.
            userData = null;
        }

        public byte[] GetUserData()
        {
            return userData;
        }

        public byte[] GetBytes()
        {
            byte[] packet;
            // An empty payload always produces a fixed-length frame, even if the packet was built
            // as variable-length.
            if (userData == null || userData.Length == 0)
            {
                // Заголвок фиксированной длины.
                int i = 0;
                packet = new byte[4 + address.Length];
                packet[i++] = FixedLengthPacketHeader;
                packet[i++] = controlByte.GetByte();
                for (int j = 0; j < addressLength; j++)
                {
                    packet[i++] = address[j];
                }
                // Контрольная сумма кадра (с постоянной длиной полей)
                packet[i++] = FT1_2.ControlSum(packet, 1, 1 + address.Length);
                packet[i++] = EndOfPacket;
            }
            else
            {
                // Заголвок переменной длины.
                byte packetLength = (byte)(userData.Length + 1 + address.Length);
                int i = 0;
                packet = new byte[packetLength + 6];
                packet[i++] = VariableLengthPacketHeader;
                packet[i++] = packetLength;
                packet[i++] = packetLength;
                packet[i++] = VariableLengthPacketHeader;
                packet[i++] = controlByte.GetByte();
                for (int j = 0; j < addressLength; j++)
                {
                    packet[i++] = address[j];
                }
                userData.CopyTo(packet, (5 + address.Length));
                // Контрольная сумма кадра (с переменной длиной полей)
                packet[packet.Length - 2] = FT1_2.ControlSum(packet, 4, packetLength);
                packet[packet.Length - 1] = EndOfPacket;
            }
            return packet;
        }

        // Поиск начала пакета
        public static int AnalyzeStartPacket(byte[] data, int index)
        {
            // Функция FindStartPacket производит поиск первого байта служебного кадра в массиве байтов, полученных интерфейсом, начиная с отсчета data[index].
            // Если имеется файл, относящийся к другому протоколу по типу OSI, то этот протокол имеет собственные функции такого типа, а к FindStartPacket мы обращаемся как к виртуальному методу.
            // В виде входного параметра функция получает массив байтов, index (начальное смещение для просмотра, с которого следует начать поиск) служебных байтов, принятых интерфейсом. 
            if (data == null) { return 0; }
            if (data.Length == 0) { return 0; }

            // Ищем байты указывающие начало кадра.
            for (int i = index; i < data.Length; i++)
            {
                if (data[i] == FixedLengthPacketHeader || data[i] == VariableLengthPacketHeader) return i;
            }

            // Returning data.Length signals that no start byte was found in the rest of the
            // buffer.
            return data.Length;
        }

        public static PacketResult AnalyzePacket(byte addrLength, byte[] data)
        {
            if (data == null) { return new PacketResult(AnalyzePacketResult.None, 0); }
            if (data.Length == 0) { return new PacketResult(AnalyzePacketResult.None, 0); }
            if (data[0] != FixedLengthPacketHeader && data[0] != VariableLengthPacketHeader) { return new PacketResult(AnalyzePacketResult.Fail, 0); }

            if (data[0] == FixedLengthPacketHeader)
            {
                int ftLength = 4 + addrLength;
                if (data.Length < ftLength)
                {
                    // The counts are cast to byte, so buffers longer than 255 bytes are reported
                    // modulo 256.
                    return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);
                }
                else if (data.Length > ftLength)
                {
                    return new PacketResult(AnalyzePacketResult.Over, (byte)(ftLength));
                }
                else if (data.Length == ftLength)
                {
                    return new PacketResult(AnalyzePacketResult.Full, (byte)(ftLength));
                }
            }

            if (data[0] == VariableLengthPacketHeader)
            {
                int ftLength = 6;

                if (data.Length < ftLength)
                {
                    return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);
                }

                // Длина в FT1.2 прописана 2-мя байтами и значения должны совпадать
                if (data[1] != data[2]) { return new PacketResult(AnalyzePacketResult.Fail, 0); }
                // Байт длины пакета (Количество байт пакета = Длина указанная в 1-ом байте + 6 байт заголовочной части)
                if ((data[1] + ftLength) > data.Length) { return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length); }
                else if ((data[1] + 6) < data.Length) { return new PacketResult(AnalyzePacketResult.Over, data[1] + ftLength); }
                else if ((data[1] + 6) == data.Length) { return new PacketResult(AnalyzePacketResult.Full, data[1] + 6); }
                else return new PacketResult(AnalyzePacketResult.Fail, 0);
            }

            return new PacketResult(AnalyzePacketResult.Fail, 0);
        }
    }
}
