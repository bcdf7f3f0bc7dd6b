namespace PeldeZa.Devices.Encs.Diagnostic
{
    /// <summary>
    /// Sequential layout of fixed-size fields, 20 bytes in all: StartConstant at offset 0, Seconds
    /// at 8, len_in_kadr at 18. Reordering or retyping a field moves every later offset.
    /// </summary>
    public struct LogPacket
    {
        public uint StartConstant;
        public ushort StartIndex;
        public ushort Length;                // Размер данных на момент DMA конфигурации
        // Время {
        public uint Seconds;                 // число секунд, прошедшее с 1 января 1970
        public ushort MiliSeconds;           // число милисекунд, прошедшее с момента последней синхронизации времени
        public byte count_of_transmit_packet;// Количество принятых пакетов (от кадра до кадра )
        public byte PppSessionCount;
        public byte tx;
        public byte rx;
        public ushort len_in_kadr;
    };

}
