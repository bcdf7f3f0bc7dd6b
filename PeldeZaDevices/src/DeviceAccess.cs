/*
 * Decodes a unit's access-status block into flags, lock timers, addresses and one readable error
 * line. Parse fills the properties and builds currentError in stages: reasons from the flag byte,
 * then the current connection, then the remaining lock time, and finally the holder of the
 * programming lock when its timer is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using EnsCommon;
using IpAddress = PeldeZa.Devices.IpAddress2;

namespace PeldeZa.Devices
{
    public class DeviceAccess: NotifyPropertyChanged
    {
        public bool accessDenied { get; set; }
        public bool blockReason_programmingDisable { get; set; }
        public bool blockReason_passwordError { get; set; }
        public bool blockReason_programmingBusy { get; set; }
        public bool blockReason_userAccessError { get; set; }
        public bool blockReason_programmingLock { get; set; }
        public string programmingChanel { get; set; }
        public string programmingUser { get; set; }
        public string currentChanel { get; set; }
        public uint lockTime { get; set; }
        public uint lockUserTime { get; set; }
        public IpAddress lockUserIp { get; set; }
        public IpAddress currentIp { get; set; }
        public string currentError { get; set; }
        /// <summary>
        /// Expects at least 20 bytes: flags at 0, the programming channel at 1, the user index at
        /// 2, the current channel at 3, two 32-bit timers at 4 and 8, and two 4-byte addresses at
        /// 12 and 16.
        /// </summary>
        public virtual void Parse(byte[] access)
        {
            accessDenied = false;
            // Short input only clears accessDenied; the other properties keep whatever an earlier
            // call left in them.
            if (access.Length < 20) return;

            // Any nonzero flag byte means access is denied. Bit 0x01 alone sets it but adds no
            // reason text.
            accessDenied = access[0] != 0;
            if (!accessDenied) return;

            List<string> str_error = new List<string>();
            if (Convert.ToBoolean(access[0] & 0x02)) str_error.Add("доступ для канала запрещён");
            if (Convert.ToBoolean(access[0] & 0x04)) str_error.Add("превышено кол-во попыток ввода пароля");
            if (Convert.ToBoolean(access[0] & 0x08)) str_error.Add("подключение заблокировано другим каналом");
            if (Convert.ToBoolean(access[0] & 0x10)) str_error.Add("недостаточный уровень доступа");
            if (Convert.ToBoolean(access[0] & 0x20)) str_error.Add("требуется авторизация");
            // Reasons are joined with commas, so flags 0x06 yield the second and third messages as
            // "a, b".
            string error_string = string.Empty;
            foreach (var s_str in str_error)
            {
                if (string.IsNullOrEmpty(error_string))
                {
                    error_string = s_str;
                }
                else
                {
                    error_string += ", " + s_str;
                }
            }

            currentError = "Ошибка - " + error_string + ".";
            // BitConverter reads the timers in the machine's byte order.
            lockTime = BitConverter.ToUInt32(access, 4);
            lockUserTime = BitConverter.ToUInt32(access, 8);
            lockUserIp = new IpAddress(access.Skip(12).Take(4).ToArray());
            currentIp = new IpAddress(access.Skip(16).Take(4).ToArray());

            // Channel numbers are stored from zero and shown from one, so access[3] = 0 prints as
            // channel 1.
            currentError = $"{currentError} Текущее подключение: Канал-{access[3] + 1}, {currentIp.IPstring}.";
            if (lockTime > 0)
            {
                currentError = $"{currentError} До разблокировки {lockTime} сек.";
            }

            if (lockUserTime != 0)
            {
                // 0xFE marks a UDP session instead of a numbered channel. access[2] indexes the
                // fixed user list, where 0 is Admin.
                programmingChanel = access[1] == 0xFE ? "UDP" : $"Канал-{access[1] + 1}";
                programmingUser = DeviceHelper.GetUsersList()[access[2]];
                currentError = $"{currentError} Активное подключение: {programmingChanel}, {lockUserIp.IPstring}, {programmingUser}. До разблокировки {lockUserTime} сек.";
            }
        }
    }
}
