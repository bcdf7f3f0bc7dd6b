namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PeldeZa.Devices.Common;
    using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

    /// <summary>
    /// Сериалайзер версии структуры в ячейке памяти 17. Полностью совпадает с прошлой версией v16
    /// </summary>
    public class Encm3V5v17Serializer : Encm3V5v16Serializer {
        /// <summary>
        /// Gets версия наших данных
        /// </summary>
        protected override Encm3V5Version Version => Encm3V5Version.V17;

        /// <summary>
        /// Gets смещение памяти кучи. Константа
        /// </summary>
        protected override int HeapOffset => 176444;

        /// <summary>
        /// Распаковка в serializer параметра длины запросов TCTI драйвера
        /// ModbusNew
        /// </summary>
        /// <param name="byteReader">Поток Байт</param>
        /// <param name="request">Наш новый Запрос</param>
        public virtual void UnPackHeapDevice_ModbusNewSettings_RequestParametersCount(ByteReader byteReader, Tmodbus_composit request) {
            // Reads one byte, the first field of a four-byte request record. The pack side writes
            // it in the same place, so the two must keep the same order: count, settings, start
            // address.
            request.num_TCTI_in_zapros = byteReader.ReadByte();
        }

        /// <summary>
        /// Распаковка в serializer настроек запроса драйвера ModbusNew
        /// </summary>
        /// <param name="byteReader">Поток байт</param>
        /// <param name="request">Запрос драйвера</param>
        public virtual void UnPackHeapDevice_ModbusNewSettings_RequestSettings(ByteReader byteReader, Tmodbus_composit request) {
            // One settings byte carries six flags. Bit 0 is funcTI_3_4, bits 1-2 are funcTC_1234,
            // and bits 3 to 6 are the single-bit fields in order. Bit 7 is ignored. For example,
            // 0x4B gives funcTI_3_4=1, funcTC_1234=1, two_register_on_TI=1 and
            // select_TC0_or_TI1_zapros=1.
            byte settings = byteReader.ReadByte();
            request.funcTI_3_4 = (byte)(settings & 0b00000001);
            request.funcTC_1234 = (byte)((settings >> 1) & 0b00000011);
            request.two_register_on_TI = (byte)((settings >> 3) & 0b00000001);
            request.sequence_of_register = (byte)((settings >> 4) & 0b00000001);
            request.sequence_of_byte_in_reg = (byte)((settings >> 5) & 0b00000001);
            request.select_TC0_or_TI1_zapros = (byte)((settings >> 6) & 0b00000001);
        }

        /// <summary>
        /// Распаковка в serializer блока начального адреса испрашиваемого параметра
        /// ModbusNew
        /// </summary>
        /// <param name="byteReader">Поток Байт</param>
        /// <param name="request">Наш новый Запрос</param>
        public virtual void UnPackHeapDevice_ModbusNewSettings_RequestStartAddress(ByteReader byteReader, Tmodbus_composit request) {
            // The start address is the last two bytes of the record. ReadUInt16 has to match the
            // byte order that BitConverter uses when packing.
            request.starting_address = byteReader.ReadUInt16();
        }

        /// <summary>
        /// Распаковка в serializer единичного запроса ModbusNew
        /// </summary>
        /// <param name="byteReader">Поток байт</param>
        /// <param name="request">Запрос ModbusNew</param>
        public virtual void UnPackHeapDevice_ModbusNewSettings_Request(ByteReader byteReader, Tmodbus_composit request) {
            // спаковка общего количества параметров (TC, TI) в запросе
            this.UnPackHeapDevice_ModbusNewSettings_RequestParametersCount(byteReader, request);
            // распаковка настроек запроса
            this.UnPackHeapDevice_ModbusNewSettings_RequestSettings(byteReader, request);
            // распаковка блока начального адреса
            this.UnPackHeapDevice_ModbusNewSettings_RequestStartAddress(byteReader, request);
        }

        /// <summary>
        /// Распаковка в serializer структуры устройства типа ModbusNew
        /// </summary>
        /// <param name="byteReader">Поток байт</param>
        /// <param name="device">Устройство</param>
        /// <param name="count">Количество запросов</param>
        public virtual void UnPackHeapDevice_ModbusNewSettings(ByteReader byteReader, TModbComp_zapros device, byte count) {
            // Zero requests adds nothing. A count larger than the bytes left means the reads run
            // past the end of the heap copy.
            for (int i = 0; i < count; i++) {
                // создание нового запроса
                Tmodbus_composit request = new Tmodbus_composit();
                // распаковка запроса
                this.UnPackHeapDevice_ModbusNewSettings_Request(byteReader, request);
                // сохраняем запрос в устройство
                device.modbComp_zapros.Add(request);
            }
        }


        /// <summary>
        /// Распаковка в serializer устройства ModbusNew
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <param name="heapAddress">Начальный адрес в куче</param>
        public virtual void UnPackHeapDevice_ModbusNew(TModbComp_zapros device, ushort heapAddress) {
            // расчёт начального адреса в куче
            int heapOffset = heapAddress * 4;
            // получение всего пространства кучи
            ByteReader byteReader = new ByteReader(_model.heap.Skip(heapOffset).ToArray());
            // проверка первых двух байт
            ushort first2bytes = byteReader.ReadUInt16();
            // 0x6405 is the block marker that the pack side writes first. If it does not match,
            // the heap slot holds no ModbusNew block, and the device is left untouched with the
            // heap offset not advanced.
            if (first2bytes != 0x6405) {
                return;
            }
            // получение общего количества запросов
            byte count = byteReader.ReadByte();
            // проверка 3 байта 0x14
            byte sourceNumber = byteReader.ReadByte();
            // The fourth byte is the source number. For ModbusNew it is 0x14, which tells this
            // block apart from the IEC101New blocks (0x15 to 0x17) that share the same marker.
            if (sourceNumber != 0x14) {
                return;
            }
            // распаковка структуры устройства типа ModbusNew
            this.UnPackHeapDevice_ModbusNewSettings(byteReader, device, count);

            // обновляем смещение кучи
            this.RefreshHeapOffsetFour(heapOffset + (int)byteReader.BaseStream.Position);
        }

        /// <summary>
        /// Распаковка в serializer структуры всех устройств ModbusNew
        /// </summary>
        public virtual void UnPackHeapModbusNewDevices() {
            // This picks only heading devices of type TC_MODBUS_NEW. Their request block address
            // is kept in TCoprosa_start_adr.
            List<Theading_device> devices = _model.heading_devices.Where(d => d.type_device == (byte)Encm3V5Constants.c_devicetype.TC_MODBUS_NEW).ToList();
            foreach (Theading_device device in devices) {
                // Both the device object and its request list are created on demand, because the
                // unpack step only appends to modbComp_zapros.
                if (device.ModbusNewDevice == null) {
                    device.ModbusNewDevice = new TModbComp_zapros();
                }
                if (device.ModbusNewDevice.modbComp_zapros == null) {
                    device.ModbusNewDevice.modbComp_zapros = new List<Tmodbus_composit>();
                }
                // heapAddress is in four-byte words. For example, address 10 reads from byte
                // offset 40 of the heap.
                this.UnPackHeapDevice_ModbusNew(device.ModbusNewDevice, device.TCoprosa_start_adr);
            }
        }




        /// <summary>
        /// Распаковка в serializer IEC101New настроек запроса параметра
        /// </summary>
        /// <param name="byteReader">Поток байт</param>
        /// <param name="request">Запрос IEC101New единичного устройства</param>
        public virtual void UnPackHeapDevice_Iec101New_ParametersRequestParametersCount(ByteReader byteReader, T101_address_pool request) {
            // количество в пуле
            request.num_TCTI = byteReader.ReadUInt16();
        }

        /// <summary>
        /// Распаковка в serializer IEC101New стартового адреса запроса параметра
        /// </summary>
        /// <param name="byteReader">Поток байт</param>
        /// <param name="request">Запрос IEC101New единичного устройства</param>
        public virtual void UnPackHeapDevice_Iec101New_ParametersRequestStartAddress(ByteReader byteReader, T101_address_pool request) {
            // начальный адрес
            request.starting_address = byteReader.ReadUInt16();
        }

        /// <summary>
        /// Распаковка в serializer IEC101New единичного запроса
        /// </summary>
        /// <param name="byteReader">Поток байт</param>
        /// <param name="request">Запрос IEC101New единичного устройства</param>
        public virtual void UnPackHeapDevice_Iec101New_ParametersRequest(ByteReader byteReader, T101_address_pool request) {
            // распаковка количества параметров запроса
            this.UnPackHeapDevice_Iec101New_ParametersRequestParametersCount(byteReader, request);
            // распаковка стартового адреса запроса
            this.UnPackHeapDevice_Iec101New_ParametersRequestStartAddress(byteReader, request);
        }
        /// <summary>
        /// Распаковка в serializer настроек для устройства IEC101New параметров
        /// </summary>
        /// <param name="byteReader">Поток байт</param>
        /// <param name="device">Устройство типа IEC101New</param>
        /// <param name="count">Количество запросов</param>
        public virtual void UnPackHeapDevice_Iec101New_ParametersSettings(ByteReader byteReader, T101_adressing device, byte count) {
            // Each pool takes four bytes: a two-byte count followed by a two-byte start address.
            // So 3 pools read 12 bytes after the 4-byte header.
            for (int i = 0; i < count; i++) {
                // создание нового запроса
                T101_address_pool request = new T101_address_pool();
                // распаковка запроса
                this.UnPackHeapDevice_Iec101New_ParametersRequest(byteReader, request);
                // сохраняем запрос в устройство
                device.address_pools.Add(request);
            }
        }

        /// <summary>
        /// Распаковка в serializer устройства IEC101New
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <param name="heapAddress">Начальный адрес в куче</param>
        public virtual void UnPackHeapDevice_Iec101New_Parameters(T101_adressing device, ushort heapAddress, ParameterTypeEnum type) {
            // расчёт начального адреса в куче
            int heapOffset = heapAddress * 4;
            // получение всего пространства кучи
            ByteReader byteReader = new ByteReader(_model.heap.Skip(heapOffset).ToArray());
            // проверка первых двух байт
            ushort first2bytes = byteReader.ReadUInt16();
            // Same marker as ModbusNew. What matters is the source byte that comes next, which
            // must agree with the expected parameter type.
            if (first2bytes != 0x6405) {
                return;
            }
            // получение общего количества запросов
            byte count = byteReader.ReadByte();
            // проверка 3 байта 0x15, 0x16 или 0x17
            byte sourceNumber = byteReader.ReadByte();
            // Each type accepts only its own source byte: Ts 0x15, TsOprosa 0x16, Ti 0x17. A
            // mismatch leaves the addressing empty and does not advance the heap offset.
            if (type == ParameterTypeEnum.Ts && sourceNumber != 0x15) {
                return;
            }
            if (type == ParameterTypeEnum.TsOprosa && sourceNumber != 0x16) {
                return;
            }
            if (type == ParameterTypeEnum.Ti && sourceNumber != 0x17) {
                return;
            }
            // распаковка структуры устройства типа IEC101New
            this.UnPackHeapDevice_Iec101New_ParametersSettings(byteReader, device, count);
            // обновляем смещение кучи
            this.RefreshHeapOffsetFour(heapOffset + (int)byteReader.BaseStream.Position);
        }
        /// <summary>
        /// Распаковка в serializer структуры всех устройств IEC101New
        /// </summary>
        public virtual void UnPackHeapIec101NewDevices() {
            // An IEC101 device counts as IEC101New only when its first two password bytes are 0x74
            // and 0xB2. The pack side checks the same pair, so both places must change together.
            List<Theading_device> devices = _model.heading_devices.Where(d => d.type_device == (byte)Encm3V5Constants.c_devicetype.IEC101 && d.password[0] == 0x74 && d.password[1] == 0xB2)
                .ToList();
            foreach (Theading_device device in devices) {
                if (device.Iec101NewDevice == null) {
                    device.Iec101NewDevice = new TIec101NewDevice();
                }
                // Each addressing is created together with its pool list, because the settings
                // unpack calls Add without a null check.
                if (device.Iec101NewDevice.DI == null) {
                    device.Iec101NewDevice.DI = new T101_adressing();
                    device.Iec101NewDevice.DI.address_pools = new List<T101_address_pool>();
                }
                if (device.Iec101NewDevice.AI == null) {
                    device.Iec101NewDevice.AI = new T101_adressing();
                    device.Iec101NewDevice.AI.address_pools = new List<T101_address_pool>();
                }
                if (device.Iec101NewDevice.DIstate == null) {
                    device.Iec101NewDevice.DIstate = new T101_adressing();
                    device.Iec101NewDevice.DIstate.address_pools = new List<T101_address_pool>();
                }
                // DI comes from TC_start_adr, AI from TI_start_adr and DIstate from
                // TCoprosa_start_adr. The pack methods write back to these same three fields.
                this.UnPackHeapDevice_Iec101New_Parameters(device.Iec101NewDevice.DI, device.TC_start_adr, ParameterTypeEnum.Ts);
                this.UnPackHeapDevice_Iec101New_Parameters(device.Iec101NewDevice.AI, device.TI_start_adr, ParameterTypeEnum.Ti);
                this.UnPackHeapDevice_Iec101New_Parameters(device.Iec101NewDevice.DIstate, device.TCoprosa_start_adr, ParameterTypeEnum.TsOprosa);
            }
        }
        /// <summary>
        /// Распаковка в serializer структуры памяти HEAP
        /// </summary>
        public override void UnPackHeapStructures() {
            // This consumes the whole heap area of the stream, sized for version 17, before any
            // block is parsed. The device parsers below read from _model.heap by address, not from
            // _reader.
            _reader.ReadBytes(Encm3V5Constants.max_heap_length(this.Version));
            this.UnPackHeapGooseSubscribers();
            this.UnPackHeapIec61850Clients();
            this.UnPackHeapIec103Devices();
            this.UnPackHeapSumInternalDevices();
            this.UnPackHeapInternalDioDevices();
            this.UnPackHeapCe6850mDevices();
            this.UnPackHeapCe30xDevices();
            this.UnPackHeap_SnmpTraps();
            this.UnPackHeapLogicalDODevices();
            this.UnPackHeapSnmpDevices();
            this.UnPackHeapSpaBusDevices();

            // новый драйвер - начало
            this.UnPackHeapModbusNewDevices();
            // Runs after the older device types and before the description strings, in the same
            // order as in v16. The two new drivers were added in between.
            this.UnPackHeapIec101NewDevices();
            // новый драйвер - конец

            this.UnPackHeapStringsDevicesDescription();
        }

        /// <summary>
        /// Spaковка длины запросов TCTI ModbusNew
        /// </summary>
        /// <param name="request">Запрос ModbusNew</param>
        /// <returns>Длина запросов ТС ТИ узла Modbus</returns>
        public virtual byte PackHeapDevice_ModbusNew_RequestParametersCount(Tmodbus_composit request) {
            return request.num_TCTI_in_zapros;
        }

        /// <summary>
        /// Spaковка настроек запроса ТС или ТИ драйвера ModbusNew
        /// </summary>
        /// <param name="request">Запрос</param>
        /// <returns>Байт настроек запроса</returns>
        public virtual byte PackHeapDevice_ModbusNew_RequestSettings(Tmodbus_composit request) {
            // The reverse of the unpack mask. Every field is masked before shifting, so an
            // out-of-range value cannot spill into a neighbouring bit. Using + here is the same as
            // OR.
            byte settings = 0;
            settings += (byte)(request.funcTI_3_4 & 0b00000001);
            settings += (byte)((request.funcTC_1234 & 0b00000011) << 1);
            settings += (byte)((request.two_register_on_TI & 0b00000001) << 3);
            settings += (byte)((request.sequence_of_register & 0b00000001) << 4);
            settings += (byte)((request.sequence_of_byte_in_reg & 0b00000001) << 5);
            settings += (byte)((request.select_TC0_or_TI1_zapros & 0b00000001) << 6);
            return settings;
        }

        /// <summary>
        /// Spaковка блока начального адреса испрашиваемого параметра для драйвера ModbusNew
        /// </summary>
        /// <param name="request">Запрос</param>
        /// <returns>Начальный адрес запроса</returns>
        public virtual ushort PackHeapDevice_ModbusNewSettings_RequestStartAddress(Tmodbus_composit request) {
            return request.starting_address;
        }

        /// <summary>
        /// Spaковка единичного запроса ModbusNew
        /// </summary>
        /// <param name="request">Запрос</param>
        /// <returns>Байты запроса</returns>
        public virtual List<byte> PackHeapDevice_ModbusNewSettings_Request(Tmodbus_composit request) {
            List<byte> bytes = new List<byte>();
            //спаковка общего количества параметров (TC, TI) в запросе
            bytes.Add(this.PackHeapDevice_ModbusNew_RequestParametersCount(request));

            //спаковка настроек запроса
            bytes.Add(this.PackHeapDevice_ModbusNew_RequestSettings(request));

            //спаковка блока начального адреса
            bytes.AddRange(BitConverter.GetBytes(this.PackHeapDevice_ModbusNewSettings_RequestStartAddress(request)));
            // Four bytes per request. For example, count 8, settings 0x03 and address 0x0102 give
            // 08 03 02 01 on a little-endian host.
            return bytes;
        }

        /// <summary>
        /// Spaковка структуры драйвера ModbusNew
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Структура устройств типа TC_MODBUS_NEW</returns>
        public virtual List<byte> PackHeapDevice_ModbusNewSettingsStructure(TModbComp_zapros device) {
            List<byte> data = new List<byte>();
            for (int i = 0; i < device.modbComp_zapros.Count; i++) {
                // ограничение по количеству запросов
                if (i >= 128) {
                    // At most 128 requests are written.
                    break;
                }
                data.AddRange(this.PackHeapDevice_ModbusNewSettings_Request(device.modbComp_zapros[i]));
            }
            return data;
        }

        /// <summary>
        /// Spaковка структуры драйвера ModbusNew
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Заголовок устройств типа TC_MODBUS_NEW</returns>
        public virtual List<byte> PackHeapDevice_ModbusNewSettingsHeader(TModbComp_zapros device) {
            List<byte> data = new List<byte>();
            // первые байты пакета
            data.AddRange(BitConverter.GetBytes((ushort)0x6405));

            // добавляем количество запросов
            data.Add((byte)Math.Min(device.modbComp_zapros.Count, 128));

            // номер источника
            data.Add(0x14);

            // The header count byte is capped at 128, the same limit as the records that
            // follow.
            data.AddRange(this.PackHeapDevice_ModbusNewSettingsStructure(device));

            return data;
        }

        /// <summary>
        /// Spaковка настроек устройства ModbusNew
        /// </summary>
        /// <param name="device">Устройство ModbusNew</param>
        /// <returns>Наш HEAP адрес начала настроек ModbusNew</returns>
        public virtual ushort PackHeapDevice_ModbusNewSettings(TModbComp_zapros device) {
            HeapStructureLite heap = new HeapStructureLite();

            //создание внутренней структуры
            heap.data.AddRange(this.PackHeapDevice_ModbusNewSettingsHeader(device));

            // AddHeap returns the word address that is stored in the heading device. Unpack
            // multiplies it by 4 to get back to bytes.
            ushort ptr = _heapClass.AddHeap(heap);
            return ptr;
        }

        /// <summary>
        /// Spaковка структуры устройства типа ModbusNew
        /// </summary>
        /// <param name="device">Структура драйвера ModbusNew</param>
        public virtual void PackDeviceModbusNew(Theading_device device) {
            if (device.ModbusNewDevice != null) {
                // With no ModbusNew object, the previous TCoprosa_start_adr is written unchanged,
                // so two bytes are always emitted into the heading record.
                device.TCoprosa_start_adr = this.PackHeapDevice_ModbusNewSettings(device.ModbusNewDevice);
            }
            // добавляем TCopr Start address
            _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
        }

        /// <summary>
        /// Spaковка в serializer IEC101New параметра длины запросов TCTI
        /// </summary>
        /// <param name="request">Запрос</param>
        /// <returns>Длина запросов ТС ТИ пула</returns>
        public virtual ushort PackHeapDevice_Iec101NewSettings_RequestParametersCount(T101_address_pool request) {
            // Two bytes, unlike Modbus, where the count is one byte. So an IEC101New pool record
            // is count(2) plus address(2).
            return request.num_TCTI;
        }

        /// <summary>
        /// Spaковка в serializer IEC101New блока начального адреса испрашиваемого параметра
        /// </summary>
        /// <param name="request">Запрос</param>
        /// <returns>Начальный адрес запроса</returns>
        public virtual ushort PackHeapDevice_Iec101NewSettings_RequestStartAddress(T101_address_pool request) {
            return request.starting_address;
        }

        /// <summary>
        /// Spaковка в serializer IEC101New единичного запроса
        /// </summary>
        /// <param name="request">Запрос из пула</param>
        /// <returns>Байты запроса</returns>
        public virtual List<byte> PackHeapDevice_Iec101NewSettings_Request(T101_address_pool request) {
            List<byte> bytes = new List<byte>();
            // спаковка общего количества параметров (TC, TI) в запросе
            bytes.AddRange(BitConverter.GetBytes(this.PackHeapDevice_Iec101NewSettings_RequestParametersCount(request)));

            // спаковка блока начального адреса
            bytes.AddRange(BitConverter.GetBytes(this.PackHeapDevice_Iec101NewSettings_RequestStartAddress(request)));
            return bytes;
        }

        /// <summary>
        /// Spaковка в serializer структуры устройства IEC101 параметров
        /// </summary>
        /// <param name="adressing">Устройство</param>
        /// <returns>Структура устройств типа IEC101</returns>
        public virtual List<byte> PackDevice_Iec101NewSettings_Parameters(T101_adressing adressing) {
            List<byte> data = new List<byte>();
            for (int i = 0; i < adressing.address_pools.Count; i++) {
                // ограничение по количеству запросов
                if (i >= 255) {
                    // At most 255 pools, the largest count the header byte can hold.
                    break;
                }

                data.AddRange(this.PackHeapDevice_Iec101NewSettings_Request(adressing.address_pools[i]));
            }

            return data;
        }

        /// <summary>
        /// Spaковка в serializer структуры устройства IEC101 заголовка
        /// </summary>
        /// <param name="adressing">Устройство</param>
        /// <returns>Структура устройств типа IEC101</returns>
        public virtual List<byte> PackDevice_Iec101NewSettings_Structure(T101_adressing adressing, ParameterTypeEnum type) {
            List<byte> data = new List<byte>();
            // первые байты пакета
            data.AddRange(BitConverter.GetBytes((ushort)0x6405));

            // добавляем количество запросов
            data.Add((byte)Math.Min(adressing.address_pools.Count, 255));

            // номер источника
            if (type == ParameterTypeEnum.Ts) {
                // The three branches are exclusive. Any other type adds no source byte, which
                // shifts the whole block and makes unpack reject it.
                data.Add(0x15);
            }
            if (type == ParameterTypeEnum.TsOprosa) {
                data.Add(0x16);
            }
            if (type == ParameterTypeEnum.Ti) {
                data.Add(0x17);
            }
            data.AddRange(this.PackDevice_Iec101NewSettings_Parameters(adressing));

            return data;
        }

        /// <summary>
        /// Spaковка в serializer настроек устройства IEC101New
        /// </summary>
        /// <param name="adressing">Устройство IEC101New</param>
        /// <returns>Наш HEAP адрес начала настроек IEC101</returns>
        public virtual ushort PackDevice_Iec101NewSettings(T101_adressing adressing, ParameterTypeEnum type) {
            HeapStructureLite heap = new HeapStructureLite();

            // создание внутренней структуры
            heap.data.AddRange(this.PackDevice_Iec101NewSettings_Structure(adressing, type));

            // Returns the word address of this block. The caller stores it in the start-address
            // field that matches the type.
            ushort ptr = _heapClass.AddHeap(heap);
            return ptr;
        }

        /// <summary>
        /// Spaковка в serializer структуры устройства типа IEC101
        /// </summary>
        /// <param name="device">Структура устройства IEC101</param>
        public virtual void PackDevice_Iec101New_DI(Theading_device device) {
            // Each of the three IEC101New pack methods always appends a two-byte address to
            // _bytes, packing a heap block only when its addressing exists.
            if (device.Iec101NewDevice != null && device.Iec101NewDevice.DI != null) {
                device.TC_start_adr = this.PackDevice_Iec101NewSettings(device.Iec101NewDevice.DI, ParameterTypeEnum.Ts);
            }

            // добавляем TC Start address
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        /// <summary>
        /// Spaковка в serializer структуры устройства типа IEC101
        /// </summary>
        /// <param name="device">Структура устройства IEC101</param>
        public virtual void PackDevice_Iec101New_AI(Theading_device device) {
            if (device.Iec101NewDevice != null && device.Iec101NewDevice.AI != null) {
                device.TI_start_adr = this.PackDevice_Iec101NewSettings(device.Iec101NewDevice.AI, ParameterTypeEnum.Ti);
            }

            // добавляем TI Start address
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        /// <summary>
        /// Spaковка в serializer структуры устройства типа IEC101
        /// </summary>
        /// <param name="device">Структура устройства IEC101</param>
        public virtual void PackDevice_Iec101New_DIpoll(Theading_device device) {
            if (device.Iec101NewDevice != null && device.Iec101NewDevice.DIstate != null) {
                device.TCoprosa_start_adr = this.PackDevice_Iec101NewSettings(device.Iec101NewDevice.DIstate, ParameterTypeEnum.TsOprosa);
            }

            // добавляем TCopr Start address
            _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
        }

        /// <summary>
        /// Запаковка Параметров устройства
        /// </summary>
        /// <param name="heading_device"> Отображаемое устройство из списка</param>
        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device) {

            // ТС Start address
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE) {            // 16
                // The three address groups must be written in this order: TS, TS polling, TI. The
                // counts follow after them, because this is the order of fields in the heading
                // record.
                this.PackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.IEC61850_CLIENT) {      // 31
                this.PackDeviceIec61850Client(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.IEC103) {               // 21
                this.PackDeviceIec103AsduTs(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.SUMINTERNAL) {          // 26
                this.PackDeviceSumInternalTs(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.IO_INTERNAL) {          // 23
                this.PackDeviceInternalDIO(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.LOGIC_DO) {              // 30
                this.PackDeviceLogicDOLogicTuTs(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.SPA_BUS) {               // 34
                this.PackDeviceSpaBus(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.IEC101 && heading_device.password[0] == 0x74 && heading_device.password[1] == 0xB2) {       // 0
                // The password check matches the unpack filter. Without it, a plain IEC101 device
                // would get an IEC101New heap block.
                this.PackDevice_Iec101New_DI(heading_device);
            }
            else {
                this.PackDeviceParametersTsStartAddress(heading_device);
            }

            // ТС oprosa Start address
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.LOGIC_DO) {                   // 30
                this.PackDeviceLogicDOTuTs(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.TC_MODBUS_NEW) {         // 35
                // ModbusNew keeps its request block in the TS-polling address slot. Its TS and TI
                // slots go through the generic branches.
                this.PackDeviceModbusNew(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.IEC101 && heading_device.password[0] == 0x74 && heading_device.password[1] == 0xB2) {       // 0
                this.PackDevice_Iec101New_DIpoll(heading_device);
            }
            else {
                this.PackDeviceParametersTsOprosaStartAddress(heading_device);
            }

            // ТИ Start address
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE) {            // 16
                this.PackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.IEC103) {               // 21
                this.PackDeviceIec103AsduTi(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.SUMINTERNAL) {          // 26
                this.PackDeviceSumInternalTi(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.LOGIC_DO) {              // 30
                this.PackDeviceLogicDOTiTs(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.DEVICE_SNMP) {           // 33
                this.PackDeviceSnmpTi(heading_device);
            }
            else if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.IEC101 && heading_device.password[0] == 0x74 && heading_device.password[1] == 0xB2) {       // 0
                this.PackDevice_Iec101New_AI(heading_device);
            }
            else {
                this.PackDeviceParametersTiStartAddress(heading_device);
            }

            // Counts
            this.PackDeviceParametersNumTs(heading_device);
            this.PackDeviceParametersNumTsOprosa(heading_device);
            this.PackDeviceParametersNumTi(heading_device);
            this.PackDeviceParametersNumTu(heading_device);
        }
    }
}
