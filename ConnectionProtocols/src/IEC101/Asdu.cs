using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Es.IO.Usb;

namespace Connection.Protocols.IEC101
{
    /// <summary>
    /// Класс описывает Блок данных пользователя - ASDU
    /// </summary>
    public class Asdu
    {
        /// <summary>
        /// Форматы блоков ASDU для информации с меткой времени - Type Identification (TI) byte. 
        /// </summary>
        public enum TypeIdentification : byte
        {
            /// <summary>
            /// Не задано
            /// </summary>
            None = 0,
            // Информация о процессе в направлении контролируемой станции:

            /// <summary>
            /// Одноэлементная информация
            /// </summary>
            SingleIndication = 1,
            /// <summary>
            /// Одноэлементная информация с меткой времени
            /// </summary>
            SingleIndicationWith24BitTimestamp = 2,
            /// <summary>
            /// Двухэлементная информация
            /// </summary>
            DoubleIndication = 3,
            /// <summary>
            /// Двухэлементная информация с меткой времени
            /// </summary>
            DoubleIndicationWith24BitTimestamp = 4,
            /// <summary>
            /// Информация о положении отпаек: I2+кв
            /// </summary>
            StepPosition = 5,
            /// <summary>
            /// Информация о положении отпаек с меткой времени: I2+кв
            /// </summary>
            StepPositionWith24BitTimestamp = 6,
            /// <summary>
            /// Строка битов из 32 двоичных элементов
            /// </summary>
            BitString = 7,
            /// <summary>
            /// Строка битов из 32 двоичных элементов с меткой времени
            /// </summary>
            BitStringWith24BitTimestamp = 8,
            /// <summary>
            /// Нормализованное измеренное значение
            /// </summary>
            NormalizedMeasuredValue = 9,
            /// <summary>
            /// Нормализованное измеренное значение с меткой времени
            /// </summary>
            NormalizedMeasuredValueWith24BitTimestamp = 10,
            /// <summary>
            /// масштабированное измеренное значение
            /// </summary>
            ScaledMeasuredValue = 11,
            /// <summary>
            /// масштабированное измеренное значение с меткой времени
            /// </summary>
            ScaledMeasuredValueWith24BitTimestamp = 12,
            /// <summary>
            /// Измеренное значение в короткой форме с плавающей запятой
            /// </summary>
            FloatMeasuredValue = 13,
            /// <summary>
            /// Измеренное значение в короткой форме с плавающей запятой с меткой времени
            /// </summary>
            FloatMeasuredValueWith24BitTimestamp = 14,
            /// <summary>
            /// Интегральная сумма
            /// </summary>
            IntegratedTotal = 15,
            /// <summary>
            /// Интегральная сумма с меткой времени
            /// </summary>
            IntegratedTotalWith24BitTimestamp = 16,
            /// <summary>
            /// Информация о срабатывании устройства релейной защиты с меткой времени
            /// </summary>
            ProtectionInfoWith24BitTimestamp = 17,
            /// <summary>
            /// Упакованное событие запуска релейной защиты с меткой времени
            /// </summary>
            ProtectionStartPackedEventWith24BitTimestamp = 18,
            /// <summary>
            /// Упакованное событие разрыва выключателя релейной защиты с меткой времени
            /// </summary>
            ProtectionTrippingPackedEventWith24BitTimestamp = 19,
            /// <summary>
            /// Упакованная одноэлементная информация с указателем изменения состояния
            /// </summary>
            PackedSingleIndicationWithStatusChangePointer = 20,
            /// <summary>
            /// Нормализованное измеренное значение без описателя качества
            /// </summary>
            NormalizedMeasuredValueWithoutQualityDescriptor = 21,
            // Дополнительные форматы со шкалой времени СР56:

            /// <summary>
            /// Одноэлементная информация с меткой времени СР56Время2а 
            /// </summary>
            SingleIndicationWith56BitTimestamp = 30,
            /// <summary>
            /// Двухэлементная информация с меткой времени СР56Время2а 
            /// </summary>
            DoubleIndicationWith56BitTimestamp = 31,
            /// <summary>
            /// Информация о положении отпаек с меткой времени СР56Время2а 
            /// </summary>
            StepPositionWith56BitTimestamp = 32,
            /// <summary>
            /// Строка битов из 32 двоичных элементов с меткой времени СР56Время2а 
            /// </summary>
            BitStringWith56BitTimestamp = 33,
            /// <summary>
            /// Нормализованное измеренное значение с меткой времени СР56Время2а 
            /// </summary>
            NormalizedMeasuredValueWith56BitTimestamp = 34,
            /// <summary>
            /// Масштабированнное измеренное значение с меткой времени СР56Время2а 
            /// </summary>
            ScaledMeasuredValueWith56BitTimestamp = 35,
            /// <summary>
            /// Измеренное значение в короткой форме с плавающей запятой с меткой времени СР56Время2а 
            /// </summary>
            FloatMeasuredValueWith56BitTimestamp = 36,
            /// <summary>
            /// Интегральная сумма с меткой времени СР56Время2а 
            /// </summary>
            IntegratedTotalWith56BitTimestamp = 37,
            /// <summary>
            /// Информация о срабатывании устройства релейной защиты с меткой времени СР56Время2а 
            /// </summary>
            ProtectionInfoWith56BitTimestamp = 38,
            /// <summary>
            /// Упакованное событие запуска релейной защиты с меткой времени СР56Время2а 
            /// </summary>
            ProtectionStartPackedEventWith56BitTimestamp = 39,
            /// <summary>
            /// Упакованное событие разрыва выключателя релейной защиты с меткой времени СР56Время2а 
            /// </summary>
            ProtectionTrippingPackedEventWith56BitTimestamp = 40,
            // Процессная информация в направлении управляющей станции 

            /// <summary>
            /// Команда одноэлементная
            /// </summary>
            SingleCommand = 45,
            /// <summary>
            /// Команда двухэлемнтная
            /// </summary>
            DoubleCommand = 46,
            /// <summary>
            /// Ступень регулирования
            /// </summary>
            RegulatingStepCommand = 47,
            /// <summary>
            /// Команда уставки нормализованная
            /// </summary>
            NormalizedSetPointCommand = 48,
            /// <summary>
            /// Команда уставки масштабированная
            /// </summary>
            ScaledSetPointCommand = 49,
            /// <summary>
            /// Команда уставки с плавающей запятой
            /// </summary>
            FloatSetPointCommand = 50,
            /// <summary>
            /// Строка битов 32
            /// </summary>
            BitStringCommand = 51,
            // Информация о системе в направлении контролируемой станции 

            /// <summary>
            /// Окончание инициализации
            /// </summary>
            EndInitializationCommand = 70,
            // Информация о системе в направлении управляющей станции 

            /// <summary>
            /// Команда общего опроса
            /// </summary>
            InterrogationCommand = 100,
            /// <summary>
            /// Команда опроса счетчиков
            /// </summary>
            EnergyInterrogationCommand = 101,
            /// <summary>
            /// Команда считывания
            /// </summary>
            ReadCommand = 102,
            /// <summary>
            /// Команда синхронизации часов
            /// </summary>
            SynchronizationCommand = 103,
            /// <summary>
            /// Команда испытания
            /// </summary>
            TestCommand = 104,
            /// <summary>
            /// Команда сброса процесса
            /// </summary>
            ResetCommand = 105,
            /// <summary>
            /// Команда задержки в гприобретений данных
            /// </summary>
            DelayAcquisitionCommand = 106,
            /// <summary>
            /// Параметр нормализованного измеренного значения
            /// </summary>
            NormalizedMeasuredValueParameter = 110,
            /// <summary>
            /// Параметр масштабного измеренного значения
            /// </summary>
            ScaledMeasuredValueParameter = 111,
            /// <summary>
            ///  Параметр измеренного значения в короткой форме с плавающей запятой
            /// </summary>
            FloatMeasuredValueParameter = 112,
            /// <summary>
            /// Активация параметра
            /// </summary>
            ActivationParameter = 113,
            // File transfer commands 

            /// <summary>
            /// Файл готов
            /// </summary>
            FileReady = 120,
            /// <summary>
            /// Раздел файла готов
            /// </summary>
            SectionReady = 121,
            /// <summary>
            /// Вызов раздела файла
            /// </summary>
            FileCall = 122,
            /// <summary>
            /// Последний раздел файла
            /// </summary>
            LastSection = 123,
            /// <summary>
            /// Подтверждение файла
            /// </summary>
            FileConfirm = 124,
            /// <summary>
            /// сегмент
            /// </summary>
            Segment = 125,
            /// <summary>
            /// каталог
            /// </summary>
            Directory = 126,
            /// <summary>
            /// Неопределено
            /// </summary>
            SubstitationSingleIndicationCommand = 150,
            /// <summary>
            /// Неопределено
            /// </summary>
            SubstitationDoubleIndicationCommand = 0x97,
            /// <summary>
            /// Неопределено
            /// </summary>
            SubstitationStepPositionCommand = 0x98,
            /// <summary>
            /// Неопределено
            /// </summary>
            SubstitationNormalizedMeasuredCommand = 0x99,
            /// <summary>
            /// Неопределено
            /// </summary>
            SubstitationScaledMeasuredValueCommand = 154,
            /// <summary>
            /// Неопределено
            /// </summary>
            SubstitationFloatMeasuredValueCommand = 0x9b,
            /// <summary>
            /// Неопределено
            /// </summary>
            BrameNiaCommand = 160,
            EnergoServiceCommand = BrameNiaCommand,
            // The names 002 uses for the same types.
            M_SP_NA_1 = SingleIndication, M_SP_TA_1 = SingleIndicationWith24BitTimestamp, M_SP_TB_1 = SingleIndicationWith56BitTimestamp,
            M_DP_NA_1 = DoubleIndication, M_DP_TA_1 = DoubleIndicationWith24BitTimestamp, M_DP_TB_1 = DoubleIndicationWith56BitTimestamp,
            M_BO_NA_1 = BitString, M_BO_TA_1 = BitStringWith24BitTimestamp, M_BO_TB_1 = BitStringWith56BitTimestamp,
            MeasuredValuesSinglePointInformationSinTime = SingleIndication, MeasuredValuesSinglePointInformation = SingleIndicationWith24BitTimestamp, MeasuredValuesSinglePointInformationWithCPT3 = SingleIndicationWith56BitTimestamp,
            MeasuredValuesDoublePointInformationSinTime = DoubleIndication, MeasuredValuesDoublePointInformation = DoubleIndicationWith24BitTimestamp, MeasuredValuesDoublePointInformationWithCPT3 = DoubleIndicationWith56BitTimestamp,
            BitsString32bitSinTime = BitString, BitsString32bit = BitStringWith24BitTimestamp, BitsString32bitTime = BitStringWith56BitTimestamp,
            C_SC_NA_1 = SingleCommand, TuCommand = SingleCommand, C_DC_NA_1 = DoubleCommand, TuCommandRCT = DoubleCommand,
            C_SE_NB_1 = ScaledSetPointCommand, ScCommand = ScaledSetPointCommand,
            M_SYN_TA_1 = SynchronizationCommand, C_WS_NA_2 = BrameNiaCommand,
        }

        /// <summary>
        /// Причина передачи COT.
        /// </summary>
        public enum CaseOfTransmitionEnum : ushort
        {
            /// <summary>
            /// Неопределена
            /// </summary>
            None = 0,
            /// <summary>
            /// Циклическая передача
            /// </summary>
            Periodic = 1,
            /// <summary>
            /// Передача с фоновым сканированием
            /// </summary>
            BackgroundScan = 2,
            /// <summary>
            /// Спорадическая передача 
            /// </summary>
            Sporadic = 3,
            /// <summary>
            /// Инициализация
            /// </summary>
            Initialization = 4,
            /// <summary>
            /// Запрос или чтение 
            /// </summary>
            RequestOrAnswer = 5,
            /// <summary>
            /// Активизация
            /// </summary>
            Activation = 6,
            /// <summary>
            /// Подтверждение активации
            /// </summary>
            ActivationConfirm = 7,
            /// <summary>
            /// Деактивизация
            /// </summary>
            Deactivation = 8,
            /// <summary>
            /// Подтверждение деактивации
            /// </summary>
            DeactivationConfirm = 9,
            /// <summary>
            /// Окончание активации 
            /// </summary>
            ActivationTerminate = 10,
            /// <summary>
            /// Требуемая информация об общем опросе 
            /// </summary>
            Intro16 = 36,
            /// <summary>
            /// Сообщение об ошибке
            /// </summary>
            Error = 71,
            // The names 002 uses for the same causes; 37 is "requested by general counter interrogation".
            ACTIVATED = Activation, REQUEST = RequestOrAnswer,
            ActivationConfirmation = ActivationConfirm, _7 = ActivationConfirm,
            ActivationTermination = ActivationTerminate, ACTIVATION_TERMINATION = ActivationTerminate, _10 = ActivationTerminate,
            REQUESTED_BY_GENERAL_COUNTER_REQUEST = 37,
        }
        /// <summary>
        /// Идентификатор типа
        /// </summary>
        public TypeIdentification TypeId { get; private set; }
        /// <summary>
        /// Квалификатор SQ
        /// </summary>
        public VariableStructureQualifier VarStructQualifier { get; private set; }
        /// <summary>
        /// Причина передачи
        /// </summary>
        public CaseOfTransmition COT { get; set; }
        /// <summary>
        /// Адрес ASDU
        /// </summary>
        public UInt16 Address { get; set; }
        /// <summary>
        /// Настройки блоков ASDU
        /// </summary>
        public AsduSettings asduSettings { get; set; }
        /// <summary>
        /// Адрес информационного объекта
        /// </summary>
        public uint ObjectAddress { get; set; }
        /// <summary>
        /// данные
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// Длина блока данных ASDU - 249 или меньше
        /// </summary>
        public byte Length
        {
            get
            {
                if (Data != null) return (byte)Math.Min(2 + asduSettings.COTLength + asduSettings.AddressLength +
                                                        asduSettings.InfoObjAddressLength + Data.Length, 249);
                else return (byte)(2 + asduSettings.COTLength + asduSettings.AddressLength +
                                        asduSettings.InfoObjAddressLength);
            }
        }

        /// <summary>
        /// Инфтормация ADSU
        /// </summary>
        public List<ObjectInformation> Information { get; private set; }

        /// <summary>
        /// Конструктор для формирования ответных сообщений
        /// </summary>
        /// <param name="asduSettings">Параметры для блоков ASDU</param>
        /// <param name="typeId">тип идентификатора</param>
        /// <param name="cot">Причина передачи</param>
        /// <param name="data">Данные</param>
        public Asdu(AsduSettings asduSettings, TypeIdentification typeId, CaseOfTransmition cot, byte[] data) :
         this(asduSettings, typeId, cot, 0, data) { }

        /// <summary>
        /// Конструктор для формирования ответных сообщений
        /// </summary>
        /// <param name="asduSet">Параметры для блоков ASDU</param>
        /// <param name="typeId">Тип идентификатора</param>
        /// <param name="cot">Причина передачи</param>
        /// <param name="objectAddress">Адрес информационого объекта</param>
        /// <param name="data">Данные</param>
        public Asdu(AsduSettings asduSet, TypeIdentification typeId, CaseOfTransmition cot, uint objectAddress, byte[] data)
        {
            TypeId = typeId;
            VarStructQualifier = new VariableStructureQualifier(false, 1);
            asduSettings = asduSet;
            COT = cot;
            ObjectAddress = objectAddress;
            Data = data;

            Information = new List<ObjectInformation>();
        }

        /// <summary>
        /// Конструктор для декодирования полученных сообщений
        /// </summary>
        /// <param name="asduSet">Параметры для блоков ASDU</param>
        /// <param name="data">Данные</param>
        public Asdu(AsduSettings asduSet, byte[] data)
        {
            asduSettings = asduSet;//Настройки блоков ASDU
            var i = 0;//номер выбранного байта
            Information = new List<ObjectInformation>();
            //Разобрать идентификатор типа
            TypeId = (TypeIdentification)data[i];
            i++;
            //Разобрать квалификатор объекта
            VarStructQualifier = new VariableStructureQualifier(data[i]);
            i++;

            //Разобрать причину передачи
            switch (asduSettings.COTLength)
            {
                case 1:
                    COT = new CaseOfTransmition(data[i]);
                    break;
                case 2:
                    COT = new CaseOfTransmition((byte)BitConverter.ToUInt16(data, i));
                    break;
                default:
                    break;
            }
            i += asduSettings.COTLength;
            //Получить адрес RTU
            switch (asduSettings.AddressLength)
            {
                case 1:
                    Address = data[i];
                    break;
                case 2:
                    Address = BitConverter.ToUInt16(data, i);
                    break;
                default:
                    break;
            }
            i += asduSettings.AddressLength;

            //Получить информацию из пришедших сообщений
            i += AnalyzeInformation(data.Skip(i).ToArray());

            //Если после информационных объектов остались данные
            if (data.Length > i)
            {
                Data = new byte[data.Length - i];
                Array.Copy(data, i, Data, 0, Data.Length);
            }
            else
                Data = new byte[0];
        }

        /// <summary>
        /// Сформировать массив данных
        /// </summary>
        /// <returns>массив данных пользователя</returns>
        public byte[] GetBytes()
        {
            var i = 0;
            byte[] data = new byte[Length];
            // Идентификатор типа
            data[i] = (byte)TypeId;
            i++;
            // Квалификатор объекта
            data[i] = VarStructQualifier.GetByte();
            i++;
            // Причина передачи
            switch (asduSettings.COTLength)
            {
                case 1:
                    data[i] = COT.GetByte();
                    break;
                case 2:
                    BitConverter.GetBytes((UInt16)COT.GetByte()).CopyTo(data, i);
                    break;
                default:
                    break;
            }
            i += asduSettings.COTLength;
            //Размер поля адреса назначения
            switch (asduSettings.AddressLength)
            {
                case 1:
                    BitConverter.GetBytes((byte)(asduSettings.AddressASDU & 0xff)).CopyTo(data, i);
                    break;
                case 2:
                    BitConverter.GetBytes(asduSettings.AddressASDU).CopyTo(data, i);
                    break;
                default:
                    break;
            }
            i += asduSettings.AddressLength;
            //Размер адреса объекта информации
            switch (asduSettings.InfoObjAddressLength)
            {
                case 1:
                    data[i] = (byte)(ObjectAddress & 0xff);
                    break;
                case 2:
                    BitConverter.GetBytes((UInt16)(ObjectAddress & 0xffff)).CopyTo(data, i);
                    break;
                case 3:
                    {
                        var addressBytes = BitConverter.GetBytes(ObjectAddress & 0xffffff);
                        for (int j = 0; j < 3; j++)
                        {
                            data[i + j] = addressBytes[j];
                        }
                    }
                    break;
                default:
                    break;
            }
            i += asduSettings.InfoObjAddressLength;
            //Данные
            if (Data != null)
                Array.Copy(Data, 0, data, i, Data.Length);

            return data;
        }

        /// <summary>
        /// Длина информации управляющих полей ASDU
        /// </summary>
        public int ControlLength
        {
            get
            {
                return 2 + asduSettings.AddressLength + asduSettings.COTLength + asduSettings.InfoObjAddressLength;
            }
        }

        /// <summary>
        /// Метод для обработки полученных данных блока
        /// </summary>
        /// <param name="data">Принятые данные</param>
        /// <returns>Количество прочитаных байт данных. Для удобного определения длинны тега</returns>
        private int AnalyzeInformation(byte[] data)
        {
            //номер выбранного байта
            var i = 0;
            //адрес объекта ASDU
            UInt32 objectAddress = 0;
            byte var = 0;
            Timestamp56Bit time = null;
            Information.Clear();
            //Выбор реакции на идентификатор типа
            switch (TypeId)
            {
                case TypeIdentification.SingleIndication://2.1.3.1.1 "M_SP_NA_1"
                    {
                        byte val = 0;
                        //Невозможно определить, передаются несколько точек или одна точка с несколькими значениями
                        if (!VarStructQualifier.SQ) //Если не SQ, то несколько точек
                        {
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                //Получить адрес объекта
                                objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                                i += asduSettings.InfoObjAddressLength;
                                if (j == 0)
                                    ObjectAddress = objectAddress;
                                //Получить значение объекта
                                val = data[i];
                                i++;

                                Information.Add(new ObjectInformation001((byte)TypeId, objectAddress, val,
                                    (ushort)COT.COT, time));
                            }
                        }
                        else //Если Все точки представлены одним значением
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            ObjectAddress = objectAddress;//Базовый объект 
                                                          //Получить значение объекта
                                                          //Метка времени в этом типе отсутствует
                            time = null;
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                val = data[i];
                                i++;


                                Information.Add(new ObjectInformation001((byte)TypeId, (UInt32)(ObjectAddress + j), val,
                                    (ushort)COT.COT, time));
                            }
                        }
                    }
                    break;
                case TypeIdentification.DoubleIndication://"M_DP_NA_1"
                    {
                        //"M_DP_NA_1" Двойная точечная информация
                        byte val = 0;
                        //Невозможно определить, передаются несколько точек или одна точка с несколькими значениями
                        if (!VarStructQualifier.SQ) //Если не SQ, то несколько точек
                        {
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                //Получить адрес объекта
                                objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                                i += asduSettings.InfoObjAddressLength;
                                if (j == 0)
                                    ObjectAddress = objectAddress;
                                //Получить значение объекта
                                val = data[i];
                                i++;

                                Information.Add(new ObjectInformation003((byte)TypeId, objectAddress, val,
                                    (ushort)COT.COT, time));
                            }
                        }
                        else //Если Все точки представлены одним значением
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            ObjectAddress = objectAddress;//Базовый объект 
                                                          //Получить значение объекта
                                                          //Метка времени в этом типе отсутствует
                            time = null;
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                val = data[i];
                                i++;

                                Information.Add(new ObjectInformation003((byte)TypeId, (UInt32)(ObjectAddress + j), val,
                                    (ushort)COT.COT, time));
                            }
                        }
                    }
                    break;
                case TypeIdentification.StepPosition://2.1.3.1.3 "M_ST_NA_1"
                    {
                        //"M_ST_NA_1" Информация о положении отпаек
                        byte val = 0;
                        //Невозможно определить, передаются несколько точек или одна точка с несколькими значениями
                        if (!VarStructQualifier.SQ) //Если не SQ, то несколько точек
                        {
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                //Получить адрес объекта
                                objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                                i += asduSettings.InfoObjAddressLength;
                                if (j == 0)
                                    ObjectAddress = objectAddress;
                                //Получить значение объекта
                                val = data[i];
                                i++;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation005((byte)TypeId, objectAddress, val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                        else //Если Все точки представлены одним значением
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            ObjectAddress = objectAddress;//Базовый объект 
                                                          //Получить значение объекта
                                                          //Метка времени в этом типе отсутствует
                            time = null;
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                val = data[i];
                                i++;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation005((byte)TypeId, (UInt32)(ObjectAddress + j), val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                    }
                    break;
                case TypeIdentification.BitString://2.1.3.1.3 "M_BO_NA_1"
                    {
                        UInt32 val = 0;
                        //Невозможно определить, передаются несколько точек или одна точка с несколькими значениями
                        if (!VarStructQualifier.SQ) //Если не SQ, то несколько точек
                        {
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                //Получить адрес объекта
                                objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                                i += asduSettings.InfoObjAddressLength;
                                if (j == 0)
                                    ObjectAddress = objectAddress;
                                //Получить значение объекта
                                val = BitConverter.ToUInt32(data, i);
                                i += 4;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation007((byte)TypeId, objectAddress, val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                        else //Если Все точки представлены одним значением
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            ObjectAddress = objectAddress;//Базовый объект 
                                                          //Получить значение объекта
                                                          //Метка времени в этом типе отсутствует
                            time = null;
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                val = BitConverter.ToUInt32(data, i);
                                i += 4;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation007((byte)TypeId, (UInt32)(ObjectAddress + j), val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                    }
                    break;
                case TypeIdentification.NormalizedMeasuredValue://2.1.3.1.5 "M_ME_NA_1"
                    {
                        Int16 val = 0;
                        //Невозможно определить, передаются несколько точек или одна точка с несколькими значениями
                        if (!VarStructQualifier.SQ) //Если не SQ, то несколько точек
                        {
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                //Получить адрес объекта
                                objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                                i += asduSettings.InfoObjAddressLength;
                                if (j == 0)
                                    ObjectAddress = objectAddress;
                                //Получить значение объекта
                                val = BitConverter.ToInt16(data, i);
                                i += 2;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation009((byte)TypeId, objectAddress, val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                        else //Если Все точки представлены одним значением
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            ObjectAddress = objectAddress;//Базовый объект 
                                                          //Получить значение объекта
                                                          //Метка времени в этом типе отсутствует
                            time = null;
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                val = BitConverter.ToInt16(data, i);
                                i += 2;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation009((byte)TypeId, (UInt32)(ObjectAddress + j), val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                    }
                    break;
                case TypeIdentification.ScaledMeasuredValue://2.1.3.1.7 "M_ME_NB_1" 
                    {
                        Int16 val = 0;
                        //Невозможно определить, передаются несколько точек или одна точка с несколькими значениями
                        if (!VarStructQualifier.SQ) //Если не SQ, то несколько точек
                        {
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                //Получить адрес объекта
                                objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                                i += asduSettings.InfoObjAddressLength;
                                if (j == 0)
                                    ObjectAddress = objectAddress;
                                //Получить значение объекта
                                val = BitConverter.ToInt16(data, i);
                                i += 2;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation011((byte)TypeId, objectAddress, val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                        else //Если Все точки представлены одним значением
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            ObjectAddress = objectAddress;//Базовый объект 
                                                          //Получить значение объекта
                                                          //Метка времени в этом типе отсутствует
                            time = null;
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                val = BitConverter.ToInt16(data, i);
                                i += 2;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation011((byte)TypeId, (UInt32)(ObjectAddress + j), val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                    }
                    break;
                case TypeIdentification.FloatMeasuredValue://2.1.3.1.9 "M_ME_NC_1" 
                    {
                        float val = 0;
                        //Невозможно определить, передаются несколько точек или одна точка с несколькими значениями
                        if (!VarStructQualifier.SQ) //Если не SQ, то несколько точек
                        {
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                //Получить адрес объекта
                                objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                                i += asduSettings.InfoObjAddressLength;
                                if (j == 0)
                                    ObjectAddress = objectAddress;
                                //Получить значение объекта
                                val = BitConverter.ToSingle(data, i);
                                i += 4;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation013((byte)TypeId, objectAddress, val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                        else //Если Все точки представлены одним значением
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            ObjectAddress = objectAddress;//Базовый объект 
                                                          //Получить значение объекта
                                                          //Метка времени в этом типе отсутствует
                            time = null;
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                val = BitConverter.ToSingle(data, i);
                                i += 4;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation013((byte)TypeId, (UInt32)(ObjectAddress + j), val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                    }
                    break;
                case TypeIdentification.IntegratedTotal://2.1.3.1.11 "M_IT_NA_1"
                    {
                        UInt32 val = 0;
                        //Невозможно определить, передаются несколько точек или одна точка с несколькими значениями
                        if (!VarStructQualifier.SQ) //Если не SQ, то несколько точек
                        {
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                //Получить адрес объекта
                                objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                                i += asduSettings.InfoObjAddressLength;
                                if (j == 0)
                                    ObjectAddress = objectAddress;
                                //Получить значение объекта
                                val = BitConverter.ToUInt32(data, i);
                                i += 4;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation015((byte)TypeId, objectAddress, val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                        else //Если Все точки представлены одним значением
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            ObjectAddress = objectAddress;//Базовый объект 
                                                          //Получить значение объекта
                                                          //Метка времени в этом типе отсутствует
                            time = null;
                            //Пользоваться количеством переданных объектов: целое число от 1 до 127
                            for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                            {
                                val = BitConverter.ToUInt32(data, i);
                                i += 4;
                                var = data[i];
                                i++;

                                Information.Add(new ObjectInformation015((byte)TypeId, (UInt32)(ObjectAddress + j), val, var,
                                    (ushort)COT.COT, time));
                            }
                        }
                    }
                    break;
                case TypeIdentification.SingleIndicationWith56BitTimestamp: //Одноэлементная информация с меткой времени СР56Время2а 
                    {
                        byte val = 0;
                        //Пользоваться количеством переданных объектов: целое число от 1 до 127
                        for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            if (j == 0)
                                ObjectAddress = objectAddress;
                            //Получить значение объекта
                            val = data[i];
                            i++;
                            //Временная метка
                            time = new Timestamp56Bit(data.Skip(i).ToArray());
                            i += 7;

                            Information.Add(new ObjectInformation030((byte)TypeId, objectAddress, val, (ushort)COT.COT, time));
                        }
                    }
                    break;
                case TypeIdentification.DoubleIndicationWith56BitTimestamp: //Двухэлементная информация с меткой времени СР56Время2а 
                    {
                        byte val = 0;
                        //Пользоваться количеством переданных объектов: целое число от 1 до 127
                        for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            if (j == 0)
                                ObjectAddress = objectAddress;
                            //Получить значение объекта
                            val = data[i];
                            i++;
                            //Временная метка
                            time = new Timestamp56Bit(data.Skip(i).ToArray());
                            i += 7;

                            Information.Add(new ObjectInformation031((byte)TypeId, objectAddress, val, (ushort)COT.COT, time));
                        }
                    }
                    break;
                case TypeIdentification.StepPositionWith56BitTimestamp: //Информация о положении отпаек с меткой времени СР56Время2а 
                    {
                        byte val = 0;
                        //Пользоваться количеством переданных объектов: целое число от 1 до 127
                        for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            if (j == 0)
                                ObjectAddress = objectAddress;
                            //Получить значение объекта
                            val = data[i];
                            i++;
                            var = data[i];
                            i++;
                            //Временная метка
                            time = new Timestamp56Bit(data.Skip(i).ToArray());
                            i += 7;

                            Information.Add(new ObjectInformation032((byte)TypeId, objectAddress, val, var, (ushort)COT.COT, time));
                        }
                    }
                    break;
                case TypeIdentification.BitStringWith56BitTimestamp: //Строка битов с меткой времени СР56Время2а 
                    {
                        UInt32 val = 0;
                        //Пользоваться количеством переданных объектов: целое число от 1 до 127
                        for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            if (j == 0)
                                ObjectAddress = objectAddress;
                            //Получить значение объекта
                            val = BitConverter.ToUInt32(data, i);
                            i += 4;
                            var = data[i];
                            i++;
                            //Временная метка
                            time = new Timestamp56Bit(data.Skip(i).ToArray());
                            i += 7;

                            Information.Add(new ObjectInformation033((byte)TypeId, objectAddress, val, var, (ushort)COT.COT, time));
                        }
                    }
                    break;
                case TypeIdentification.NormalizedMeasuredValueWith56BitTimestamp: //Нормализованное измеренное значение с меткой времени СР56Время2а 
                    {
                        Int16 val = 0;
                        //Пользоваться количеством переданных объектов: целое число от 1 до 127
                        for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            if (j == 0)
                                ObjectAddress = objectAddress;
                            //Получить значение объекта
                            val = BitConverter.ToInt16(data, i);
                            i += 2;
                            var = data[i];
                            i++;
                            //Временная метка
                            time = new Timestamp56Bit(data.Skip(i).ToArray());
                            i += 7;

                            Information.Add(new ObjectInformation034((byte)TypeId, objectAddress, val, var, (ushort)COT.COT, time));
                        }
                    }
                    break;
                case TypeIdentification.ScaledMeasuredValueWith56BitTimestamp: //Масштабированное измеренное значение с меткой времени СР56Время2а 
                    {
                        Int16 val = 0;
                        //Пользоваться количеством переданных объектов: целое число от 1 до 127
                        for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            if (j == 0)
                                ObjectAddress = objectAddress;
                            //Получить значение объекта
                            val = BitConverter.ToInt16(data, i);
                            i += 2;
                            var = data[i];
                            i++;
                            //Временная метка
                            time = new Timestamp56Bit(data.Skip(i).ToArray());
                            i += 7;

                            Information.Add(new ObjectInformation035((byte)TypeId, objectAddress, val, var, (ushort)COT.COT, time));
                        }
                    }
                    break;
                case TypeIdentification.FloatMeasuredValueWith56BitTimestamp: //Измеренное значение с плавающей запятой с меткой времени СР56Время2а 
                    {
                        float val = 0;
                        //Пользоваться количеством переданных объектов: целое число от 1 до 127
                        for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            if (j == 0)
                                ObjectAddress = objectAddress;
                            //Получить значение объекта
                            val = BitConverter.ToSingle(data, i);
                            i += 4;
                            var = data[i];
                            i++;
                            //Временная метка
                            time = new Timestamp56Bit(data.Skip(i).ToArray());
                            i += 7;

                            Information.Add(new ObjectInformation036((byte)TypeId, objectAddress, val, var, (ushort)COT.COT, time));
                        }
                    }
                    break;
                case TypeIdentification.IntegratedTotalWith56BitTimestamp: //Интегральная сумма с меткой времени СР56Время2а 
                    {
                        UInt32 val = 0;
                        //Пользоваться количеством переданных объектов: целое число от 1 до 127
                        for (int j = 0; j < VarStructQualifier.ElementCount; j++)
                        {
                            //Получить адрес объекта
                            objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                            i += asduSettings.InfoObjAddressLength;
                            if (j == 0)
                                ObjectAddress = objectAddress;
                            //Получить значение объекта
                            val = BitConverter.ToUInt32(data, i);
                            i += 4;
                            var = data[i];
                            i++;
                            //Временная метка
                            time = new Timestamp56Bit(data.Skip(i).ToArray());
                            i += 7;

                            Information.Add(new ObjectInformation037((byte)TypeId, objectAddress, val, var, (ushort)COT.COT, time));
                        }
                    }
                    break;
                case TypeIdentification.SingleCommand: //Команда однонаправленная
                    {
                        byte val = 0;
                        //Получить адрес объекта
                        objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                        i += asduSettings.InfoObjAddressLength;
                        ObjectAddress = objectAddress;
                        //Получить значение объекта
                        val = data[i];
                        i++;
                        Information.Add(new ObjectInformation045((byte)TypeId, ObjectAddress, val, (ushort)COT.COT, time));
                    }
                    break;
                case TypeIdentification.DoubleCommand: //Команда двухэлементная
                    {
                        byte val = 0;
                        //Получить адрес объекта
                        objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                        i += asduSettings.InfoObjAddressLength;
                        ObjectAddress = objectAddress;
                        //Получить значение объекта
                        val = data[i];
                        i++;
                        Information.Add(new ObjectInformation046((byte)TypeId, ObjectAddress, val, (ushort)COT.COT, time));
                    }
                    break;
                case TypeIdentification.ScaledSetPointCommand://Уставка масштабированного значения
                    {
                        Int16 val = 0;
                        byte qos = 0;
                        //Получить адрес объекта
                        objectAddress = GetObjectAddress(data.Skip(i).ToArray());
                        i += asduSettings.InfoObjAddressLength;
                        ObjectAddress = objectAddress;
                        //Получить значение объекта
                        val = BitConverter.ToInt16(data, i);
                        i += 2;
                        qos = data[i];
                        i++;
                        Information.Add(new ObjectInformation049((byte)TypeId, ObjectAddress, val, qos, (ushort)COT.COT, time));
                    }
                    break;
                case TypeIdentification.SynchronizationCommand: //Команда синхронизации времени
                    {
                        Timestamp timestamp;
                        //Получить адрес объекта
                        ObjectAddress = GetObjectAddress(data.Skip(i).ToArray());
                        i += asduSettings.InfoObjAddressLength;
                        //Получить временную метку (CP56Time2a)
                        timestamp = new Timestamp56Bit(data.Skip(i).ToArray());
                        Information.Add(new ObjectInformation103((byte)TypeId, ObjectAddress, (ushort)COT.COT, timestamp));
                    }
                    break;
                default:
                    //Получить адрес корневого объекта
                    ObjectAddress = GetObjectAddress(data.Skip(i).ToArray());
                    i += asduSettings.InfoObjAddressLength;
                    break;
            }

            return i;
        }


        private UInt32 GetObjectAddress(byte[] data)
        {
            switch (asduSettings.InfoObjAddressLength)
            {
                case 1:
                    return data[0];
                case 2:
                    return BitConverter.ToUInt16(data, 0);
                case 3:
                    {
                        var data4 = new byte[4];
                        Array.Copy(data, 0, data4, 0, 3);
                        return BitConverter.ToUInt32(data4, 0);
                    }
                default:
                    return 0;
            }
        }
    }
}
