using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static System.BitConverter;

namespace Connection.Protocols.IEC101
{
    /// <summary>
    /// 7-byte time: milliseconds of the minute as little-endian ushort, minute, hour, weekday in
    /// the top three bits with the day of month in the low five, month, year.
    /// </summary>
    public class Timestamp56Bit : Timestamp
    {
        public Timestamp56Bit(DateTime value) : base(value) { }
        public Timestamp56Bit(byte[] value) : base(value) { }

        public override byte[] GetBytes()
        {
            byte[] bytes = new byte[7];

            DateTime dateTime = _dateTime;

            // Seconds are folded into the milliseconds field. Example: 12 s 345 ms gives 12345.
            ushort ms = (ushort)((dateTime.Second * 1000 + dateTime.Millisecond) & 0xFFFF);
            byte minutes = (byte)(dateTime.Minute & 0xFF);
            byte hours = (byte)(dateTime.Hour & 0xFF);
            // Example: Tuesday (2) the 14th gives (2<<5)|14 = 78.
            byte dayOfWeek = (byte)(((((int)dateTime.DayOfWeek) & 0x07) << 5 | dateTime.Day & 31) & 0xFF);//состоит из дней недели и дней месяца (воскресенье = 0)
            byte month = (byte)(dateTime.Month & 0xFF);
            // Year % 1000 yields 24 for 2024, matching the +2000 applied on decode for years 2000
            // to 2099.
            byte year = (byte)((dateTime.Year % 1000) & 0xFF);


            BitConverter.GetBytes(ms).CopyTo(bytes, 0);
            bytes[2] = minutes;
            bytes[3] = hours;
            bytes[4] = dayOfWeek;
            bytes[5] = month;
            bytes[6] = year;

            return bytes;
        }

        public override void SetTime(byte[] value)
        {
            int ms = ToUInt16(value, 0);//первые 2 байта милисекунды

            int mil = ms % 1000;//получаем миллисекунды
            int sec = (ms - mil) / 1000;//получаем секунды

            // The top bit of the minute byte is the invalid-time flag and is masked off from the
            // minute value.
            int min = value[2] & 0x7F;// на 3 байте минуты, старший байт - Бит достоверности, значение Бит Значение 0 Время достоверно, значение 1 Время достоверно отсутствует
            Invalid = Convert.ToBoolean(value[2] >> 7);
            // Hour is clamped to 23 so that a corrupt byte cannot exceed the DateTime range.
            int hour = Math.Min(23, value[3] & 0x1F);// на 4 байте часы

            int day = value[4] & 0x1F; //На 5 байте дни недели (000 - воскресенье) и дни месяца
            int month = value[5];//На 6 байте месяца
            int year = value[6] + 2000;//На 7 байте года (значения от 0 до 99)

            // Zero day or month would throw in DateTime, so each becomes 1.
            if (day == 0) day = 1;
            if (month == 0) month = 1;

            // Out-of-range values, such as minute 60 or more, leave _dateTime unchanged instead of
            // throwing.
            try
            {
                _dateTime = new DateTime(year, month, day, hour, min, sec, mil, DateTimeKind.Utc);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
    }
}
