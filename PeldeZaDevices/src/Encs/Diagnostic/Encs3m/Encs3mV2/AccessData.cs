/*
 * Builds and parses the encrypted frames a device uses to read and write one user's access
 * settings, and exposes the results as bindable properties. A caller first gets a request from
 * UserAccessRead or UserAccessWrite, which also store the user number and password. It then passes
 * the device's reply to ParseData, which decrypts it with that same stored password. On a read,
 * the decrypted bytes go to UserAccess.Parse, which passes the first two bytes on to
 * UserAccessRights.Parse. On a write, UserAccess.GetBytes and UserAccessRights.GetBytes produce
 * the matching layout, which gets a user settings byte, a CRC and AES encryption.
 */
using PeldeZa.Extensions;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using Belvovex.Common.Extensions;
using Es.Devices.Common;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Diagnostic.Encs3m.Encs3mV2
{
    public class AccessData : NotifyPropertyChanged
    {
        /// <summary>
        /// The numeric value is sent as the first byte of a request, and ParseData reads the first
        /// byte of a reply back as this command.
        /// </summary>
        public enum AccessCommand
        {
            Read = 0x01,
            Write = 0x02
        }

        /// <summary>
        /// AES key for both directions: it is stored by UserAccessRead or UserAccessWrite and
        /// reused by ParseData, so a reply must be parsed with the password of the request that
        /// produced it.
        /// </summary>
        private string _password { get; set; }

        private byte _user { get; set; }
        /// <summary>
        /// UserAccessRead and UserAccessWrite assign the backing field directly, so a user set
        /// there raises no change notification; ParseData compares the reply's user byte against
        /// this value.
        /// </summary>
        public byte user
        {
            get { return _user; }
            set
            {
                _user = value;
                OnPropertyChanged(nameof(user));
            }
        }

        public List<string> usersList { get; set; }

        private bool _accessDataAvailable;
        public bool accessDataAvailable
        {
            get { return _accessDataAvailable; }
            set
            {
                _accessDataAvailable = value;
                OnPropertyChanged(nameof(accessDataAvailable));
            }
        }

        public UserAccess userAccess { get; set; }

        /// <summary>
        /// Computed from the three change flags; each flag's setter also raises a notification for
        /// this property, so bindings refresh without a backing field.
        /// </summary>
        public bool writeAvailable
        {
            get { return passwordChange || rightsChange || settingsChange; }
        }


        private bool _passwordChange;
        public bool passwordChange
        {
            get { return _passwordChange; }
            set
            {
                _passwordChange = value;
                OnPropertyChanged(nameof(passwordChange));
                OnPropertyChanged(nameof(writeAvailable));
            }
        }


        private bool _rightsChange;
        public bool rightsChange
        {
            get { return _rightsChange; }
            set
            {
                _rightsChange = value;
                OnPropertyChanged(nameof(rightsChange));
                OnPropertyChanged(nameof(writeAvailable));
            }
        }

        private bool _settingsChange;
        public bool settingsChange
        {
            get { return _settingsChange; }
            set
            {
                _settingsChange = value;
                OnPropertyChanged(nameof(settingsChange));
                OnPropertyChanged(nameof(writeAvailable));
            }
        }

        public List<byte> requestData { get; set; }

        public bool isError { get; set; }
        public string error { get; set; }
        public bool isFinish { get; set; }

        private string _usersResetKey;
        public string usersResetKey
        {
            get { return _usersResetKey; }
            set
            {
                _usersResetKey = value;
                OnPropertyChanged(nameof(usersResetKey));
            }
        }

        private string _usersResetKeyBack;
        public string usersResetKeyBack
        {
            get { return _usersResetKeyBack; }
            set
            {
                _usersResetKeyBack = value;
                OnPropertyChanged(nameof(usersResetKeyBack));
            }
        }

        /// <summary>
        /// Turns the hex text in usersResetKeyBack into bytes two characters at a time, after
        /// stripping CR/LF, so "0A\r\nFF" becomes [0x0A, 0xFF]. A non-hex pair is logged, shown in
        /// a message box and ends parsing, keeping the bytes read so far.
        /// </summary>
        public List<byte> GetUsersResetKeyBack()
        {
            var ret = new List<byte>();
            var s = usersResetKeyBack;

            // A single leftover character fails this test, so an odd-length string drops its last
            // digit.
            while (s.Length > 1)
            {
                try
                {
                    s = s.Replace("\r\n", "");
                    s = s.Replace("\n", "");

                    ret.Add(Convert.ToByte(s.Substring(0, 2), 16));
                    s = s.Substring(2);
                }
                catch (Exception exc)
                {
                    AppServices.Log.Write(exc);
                    System.Windows.Forms.MessageBox.Show("Error user reset key code...");
                    break;
                }
            }

            // At most 128 bytes are returned; any further parsed bytes are discarded.
            return ret.Count > 128 ? ret.Take(128).ToList() : ret;
        }

        /// <summary>
        /// The reset key strings start empty rather than null, so GetUsersResetKeyBack on a fresh
        /// instance returns an empty list instead of dereferencing null.
        /// </summary>
        public AccessData()
        {
            // Generate users list
            usersList = DeviceHelper.GetUsersList();

            userAccess = new UserAccess();
            requestData = new List<byte>();
            error = string.Empty;
            usersResetKey = string.Empty;
            usersResetKeyBack = string.Empty;
        }

        void SetError(string err)
        {
            isError = true;
            error = err;
        }

        /// <summary>
        /// A read request is just two plain bytes, command 0x01 and the user number; only the reply
        /// is encrypted, and ParseData decrypts it with the password stored here.
        /// </summary>
        public List<byte> UserAccessRead(byte user, string password)
        {
            this._user = user;
            this._password = password;

            var data = new List<byte>();
            data.Add((byte)AccessCommand.Read); // Read command
            data.Add(user); // Пользователь

            return data;

        }

        /// <summary>
        /// A write request is command 0x02 followed by the encrypted block from GetWriteBytes,
        /// which depends on the user and password stored just above.
        /// </summary>
        public List<byte> UserAccessWrite(byte user, string password)
        {
            this._user = user;
            this._password = password;

            var data = new List<byte>();
            data.Add((byte)AccessCommand.Write); // Write command
            data.AddRange(GetWriteBytes()); 
            return data;
        }

        /// <summary>
        /// Plain block before encryption: 6 random bytes, then the 40-byte UserAccess layout, 46
        /// bytes in all. A 2-byte CRC of those 46 bytes is put in front, and the resulting 48 bytes
        /// are AES-encrypted with the stored password.
        /// </summary>
        private List<byte> GetWriteBytes()
        {
            var data = new List<byte>();
            var rnd = new Random();
            for (int i = 0; i < 6; i++)
                data.Add(rnd.NextByte(0, 255));

            data.AddRange(userAccess.GetBytes());


            //35	Параметры пользователя, бит [1]
            //	    0-7 	ID пользователя 
            //	    8-10	Не используется: «0» 
            //	  11 	«1»: право изменять права пользователей 
            //	  12 	«0»: право изменять пароли пользователей 
            //	  13 	«0»: право изменять настройки устройств
            //	  14 	Не используется: «0» 
            //	  15 	Всегда «1», сигнализирует, что в этом байте есть данные
            //	

            byte user_settings = 0;
            // The bits combine correctly only while user is below 16; for example, user 3 with
            // only rightsChange set gives 3 + 16 + 128 = 147 (0x93).
            user_settings += user;
            user_settings += Convert.ToByte(Convert.ToInt32(rightsChange) << 4);
            user_settings += Convert.ToByte(Convert.ToInt32(passwordChange) << 5);
            user_settings += Convert.ToByte(Convert.ToInt32(settingsChange) << 6);
            user_settings += Convert.ToByte(1 << 7);
            // Index 41 is 6 random bytes plus offset 35 of the UserAccess block, the reserved byte
            // GetBytes writes as 0, so the user settings replace it.
            data[41] = user_settings;


            // ParseData checks the reply the same way: the first two decrypted bytes must equal
            // the CRC of the next 46.
            var crc = CrcHelper.ModbusCRC(data.ToArray(), 46);
            var bytesCrc = BitConverter.GetBytes(crc);

            // Шифруем
            var encripted = EncryptionHelper.AesEncrypt(bytesCrc.Concat(data).ToArray(), 48, _password);

            return encripted.ToList();
        }

        /// <summary>
        /// Данные для записи в устройство
        /// </summary>
        /// <returns></returns>
        public List<byte> GetRequestData()
        {
            return requestData;
        }

        /// <summary>
        /// Парсинг полученных данных
        /// </summary>
        /// <param name="data"></param>
        public void ParseData(byte[] data)
        {
            // The error flag is cleared on every call, but frames of one byte or less return with
            // no other change, and an unknown command byte falls through the switch untouched.
            isError = false;

            if (data.Length <= 1)
                return;

            switch ((AccessCommand)data[0])
            {
                case AccessCommand.Read:
                    // пользователь не верный
                    if (data[1] != user)
                        SetError("Получены данные другого пользователя");
                    else
                    {
                        // минимальный размер 1[0]+1[1]+16[2-17]+2[18-19]+0[20-21]+0[22-23]+0[24-25]+0[26-27]+24[28-51]+47+19 pwd=49
                        if (data.Length < 50)
                            SetError("Невалидные данные");
                        else
                        {
                            // The length test above requires 50 bytes, the 2-byte command/user
                            // header plus the 48-byte encrypted block, which is decrypted with the
                            // password stored by UserAccessRead.
                            var dec = EncryptionHelper.AesDecrypt(data.Skip(2).ToArray(), 48, _password);

                            // The decrypted block mirrors GetWriteBytes: bytes 0-1 hold the CRC
                            // and the CRC covers bytes 2-47.
                            ushort crc1 = BitConverter.ToUInt16(dec, 0);
                            ushort crc2 = CrcHelper.ModbusCRC(dec.Skip(2).ToArray(), 46);

                            if (crc1 != crc2)
                                SetError("Невалидные данные");
                            else
                            {
                                // Save data
                                var reqData = new List<byte>();
                                reqData.AddRange(dec.Skip(2).Take(6));
                                // Offset 8 skips the CRC and six leading bytes, so
                                // UserAccess.Parse sees the same 40-byte layout that
                                // UserAccess.GetBytes writes.
                                userAccess.Parse(dec.Skip(8).ToArray());
                                // A successful read clears all three change flags, so
                                // writeAvailable turns false until the user edits something.
                                accessDataAvailable = true;
                                passwordChange = false;
                                rightsChange = false;
                                settingsChange = false;
                                isFinish = true;
                            }
                        }
                    }
                    break;
                case AccessCommand.Write:
                    //  0[0] Success or error 
                    //bit0 «1»=неправильная контрольная сумма
                    //bit1 «1»=новый пароль не содержит допустимое количество символов (4..32)
                    //bit2 «1»=указанный номер пользователя не доступен(< 3 или > 15)
                    //bit3 «1»=установленные права пользователя не достаточны для выполнения операции
                    //bit4 «1»=точное совпадение с паролем другого пользователя
                    //bit5 «1»=некорректные настройки номеров каналов и времени блокировки доступа каналов при ошибках ввода пароля
                    if (data[1] == 0)
                        isFinish = true;
                    else
                    {
                        // Each set bit in the status byte adds one message, so a status of 0x05
                        // yields the CRC and user-not-available messages.
                        var errors = new List<string>();

                        if (Convert.ToBoolean(data[1] & 0x01))
                            errors.Add(Localization.CrcError);
                        if (Convert.ToBoolean(data[1] & 0x02))
                            errors.Add(Localization.IncorrectPasswordLength);
                        if (Convert.ToBoolean(data[1] & 0x04))
                            errors.Add(Localization.UserNotAvailable);
                        if (Convert.ToBoolean(data[1] & 0x08))
                            errors.Add(Localization.InsufficientAccessLevel);
                        if (Convert.ToBoolean(data[1] & 0x10))
                            errors.Add(Localization.PasswordAlreadyUsed);
                        if (Convert.ToBoolean(data[1] & 0x20))
                            errors.Add(Localization.IncorrectChannelOrAccessBlockingSettings);

                        string allErrors = string.Empty;

                        // Messages are joined with ", " in bit order, lowest bit first.
                        foreach (var e in errors)
                            allErrors += string.IsNullOrEmpty(allErrors) ? e : ", " + e;

                        SetError(allErrors);
                    }

                    break;
            }
        }
    }


    /// <summary>
    /// Holds the editable per-user settings and converts them to and from the 40-byte block: rights
    /// 0-1, password 2-33, password length 34, reserved 35, lock time 36, attempt limit 37, channel
    /// mask 38-39.
    /// </summary>
    public class UserAccess : NotifyPropertyChanged
    {
        private string _password;
        public string password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(nameof(password));
            }
        }

        private byte _passwordAttempts;
        public byte passwordAttempts
        {
            get { return _passwordAttempts; }
            // Values below 2 are raised to 2, so a device byte of 0 or 1 is shown as 2 and written
            // back as 2; only the string property's change is raised.
            set
            { _passwordAttempts = value < 2 ? (byte)2 : value;
              OnPropertyChanged(nameof(passwordAttemptsString)); }
        }

        public string passwordAttemptsString
        {
            get { return passwordAttempts.ToString(); }
            set 
            {
                // Text from the UI passes through the validator together with the current value,
                // and the result goes through the numeric setter, so its lower limit of 2 still
                // applies.
                passwordAttempts = InputValueValidator.ConvertToByteValid(value, passwordAttempts);
                OnPropertyChanged(nameof(passwordAttemptsString));
            }
        }

        private byte _blockAcessTime;
        public byte blockAcessTime
        {
            get { return _blockAcessTime; }
            set
            {
                _blockAcessTime = value;
                OnPropertyChanged(nameof(blockAcessTimeString));
            }
        }

        public string blockAcessTimeString
        {
            get { return blockAcessTime.ToString(); }
            set
            {
                blockAcessTime = InputValueValidator.ConvertToByteValid(value, blockAcessTime);
                OnPropertyChanged(nameof(blockAcessTimeString));
            }
        }

        public UserAccessRights rights { get; set; }

        public ObservableCollection<ChennelAccess> channelsAccess { get; set; }

        public UserAccess()
        {
            rights = new UserAccessRights();
            channelsAccess = new ObservableCollection<ChennelAccess>();

            // Exactly 16 channels are created; GetBytes indexes channelsAccess[0] through [15] and
            // relies on that count.
            for (int i = 0; i <= 15; i++)
                channelsAccess.Add(new ChennelAccess() { Name = $"{Localization.Channel}-{i + 1}", Enable = false });
        }

        /// <summary>
        /// Reads the 40-byte layout starting at offset 0 of data; only the first data[34] bytes
        /// after offset 2 are decoded as a code page 1251 password.
        /// </summary>
        public void Parse(byte[] data)
        {

            //37	Права пользователя, бит [1] 
            //		0 	«1»: право запуска Тестов
            //		1 	«1»: право изменять Заводские Настройки
            //		2 	«1»: право отправлять Команду Активации устройства
            //		3 	«1»: право удаленного Обслуживания по сотовой связи NAT
            //		4 	«1»: право обновления прошивки
            //		5 	«1»: право записи конфигурации
            //		6 	«1»: право чтения журналов событий и вычислителя
            //		7    	Не используется: «0»

            //54	Права пользователя, бит [2]
            //		bit0 - указанная в вышерасположенных параметрах кнопка доступа разрешена (если = 0):
            //		bit1 - изменение внутренних настроек запрещено (если = 1)
            //		bit2 - запрос (не изменение) текущих внутренних настроек запрещен (если = 1)
            //		bit3-7 – Не используется: «0».

            //55	Не используется:         «0»
            //56	Тайм-аут авторизации устройства в минутах.    «0»        

            // инициализация rights
            rights.Parse(data);


            //38-69	Пароль 
            //          0 сиволв пробелами до 32 символов
            password = Encoding.GetEncoding(1251).GetString(data.Skip(2).Take(data[34]).ToArray());


            //70	Не используется: 0
            //
            //71	Время блокировки при достижении порога ошибок ввода пароля.
            blockAcessTime = data[36];


            //72	Порог ошибочных попыток ввода пароля
            passwordAttempts = data[37];

            //73-74	Номера закрытых каналов для доступа через это устройство (метрология). 16 бит.
            ushort channelsBytes = BitConverter.ToUInt16(data, 38);
            // The collection is cleared and refilled with new items rather than updated, so
            // references held to old ChennelAccess objects stop reflecting the device.
            channelsAccess.Clear();
            for (int i = 0; i <= 15; i++)
            {
                // Bit i of the little-endian mask maps to channel i+1; a mask of 0x0005 enables
                // channels 1 and 3.
                channelsAccess.Add(new ChennelAccess() { Name = $"{Localization.Channel}-{i + 1}", Enable = Convert.ToBoolean(channelsBytes >> i & 0x01) });
            }
            OnPropertyChanged(nameof(rights));
            OnPropertyChanged(nameof(password));
            OnPropertyChanged(nameof(blockAcessTime));
            OnPropertyChanged(nameof(passwordAttempts));
            OnPropertyChanged(nameof(channelsAccess));
        }

        /// <summary>
        /// Produces the layout that Parse reads. The password is written as code page 1251 bytes,
        /// and its character count goes at offset 34.
        /// </summary>
        public byte[] GetBytes()
        {
            var data = new List<byte>();
            data.AddRange(rights.GetBytes());

            // password
            data.AddRange(Encoding.GetEncoding(1251).GetBytes(password));
            // The padding length counts characters, so with single-byte code page 1251 text the
            // password field stays 32 bytes and the length byte lands at offset 34.
            data.AddRangeMask<byte>(32 - password.Length, 0);
            data.Add(Convert.ToByte(password.Length));
            data.Add(0); // reserved

            // time
            data.Add(blockAcessTime);
            // tries
            data.Add(passwordAttempts);

            // blocked channels
            ushort onlyChannels = 0;

            // Channel i+1 sets bit i, so enabling only channels 1 and 16 gives 0x8001.
            for (int i = 0; i <= 15; i++)
                onlyChannels += (ushort)(Convert.ToByte(channelsAccess[i].Enable) << i);

            data.AddRange(BitConverter.GetBytes(onlyChannels));

            return data.ToArray();
        }

      
    }

    /// <summary>
    /// Two-byte rights word with seven flags in the low bits; the higher bits are ignored when
    /// reading and written as zero.
    /// </summary>
    public class UserAccessRights
    {
        //37	Права пользователя, бит [1] 
        //		0 	«1»: право запуска Тестов
        //		1 	«1»: право изменять Заводские Настройки
        //		2 	«1»: право отправлять Команду Активации устройства
        //		3 	«1»: право удаленного Обслуживания по сотовой связи NAT
        //		4 	«1»: право обновления прошивки
        //		5 	«1»: право записи конфигурации
        //		6 	«1»: право чтения журналов событий и вычислителя
        //		7    	Не используется: «0»

        //54	Права пользователя, бит [2]
        //		bit0 - указанная в вышерасположенных параметрах кнопка доступа разрешена (если = 0):
        //		bit1 - изменение внутренних настроек запрещено (если = 1)
        //		bit2 - запрос (не изменение) текущих внутренних настроек запрещен (если = 1)
        //		bit3-7 – Не используется: «0».


        //bit0 - указанная в вышерасположенных параметрах кнопка доступа разрешена (если = 0):
        public bool Enable { get; set; }
        // 1
        public bool Factory { get; set; }
        // 2
        public bool Activate { get; set; }
        // 3
        public bool NAT { get; set; }
        // 4
        public bool UpdateFirmware { get; set; }
        // 5
        public bool WriteConfig { get; set; }
        // 6
        public bool ReadLogs { get; set; }


        public UserAccessRights() { }

        public void Parse(byte[] data)
        {
            ushort rights = BitConverter.ToUInt16(data, 0);
            // Bit 0 is inverted: a cleared bit means Enable is true, and GetBytes writes !Enable
            // to restore the device's meaning.
            Enable = !Convert.ToBoolean(rights & 0x01);
            Factory = Convert.ToBoolean(rights & 0x02);
            Activate = Convert.ToBoolean(rights & 0x04);
            NAT = Convert.ToBoolean(rights & 0x08);
            UpdateFirmware = Convert.ToBoolean(rights & 0x10);
            WriteConfig = Convert.ToBoolean(rights & 0x20);
            ReadLogs = Convert.ToBoolean(rights & 0x40);
        }

        /// <summary>
        /// Builds the word in the same bit order Parse reads; Enable true with WriteConfig true
        /// gives 0x0020, which BitConverter emits low byte first on little-endian hosts.
        /// </summary>
        public byte[] GetBytes()
        {
            ushort settingsValue = 0;

            settingsValue += Convert.ToByte(!Enable);
            settingsValue += (ushort)(Convert.ToByte(Factory) << 1);
            settingsValue += (ushort)(Convert.ToByte(Activate) << 2);
            settingsValue += (ushort)(Convert.ToByte(NAT) << 3);
            settingsValue += (ushort)(Convert.ToByte(UpdateFirmware) << 4);
            settingsValue += (ushort)(Convert.ToByte(WriteConfig) << 5);
            settingsValue += (ushort)(Convert.ToByte(ReadLogs) << 6);

            return BitConverter.GetBytes(settingsValue);
        }
    }

    /// <summary>
    /// One entry per bit of the 16-bit channel mask in the access block; Enable is that bit, and
    /// Name is only a display label built from the channel number.
    /// </summary>
    public class ChennelAccess
    {
        public string Name { get; set; }

        public bool Enable { get; set; }
    }
}
