/*
 * Reads and writes the version 20 layout of the configuration image on top of the version 19
 * serializer. Unpack steps consume fields in sequence from the shared _reader, and pack steps
 * append the same fields in the same order to the shared _bytes list, so each pair must handle the
 * same number of bytes. Version feeds Encm3V5Constants, so the string field sizes depend on the
 * active version. The GPRS block gains an APN step after authorization. Records for internal
 * parameter sequences are parsed out of _model.heap at 4-byte granularity.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
namespace PeldeZa.Devices.Encm.Encm3V5
{
    using System.Collections.Generic;
    using System.Linq;
    using PeldeZa.Extensions;
    using Model;

    public class Encm3V5v20Serializer : Encm3V5v19Serializer
    {
        protected override Encm3V5Version Version
        {
            get
            {
                return Encm3V5Version.V20;
            }
        }

        /// <summary>
        /// Splits one 16-bit word. Bits 0 to 5 are single flags, with bit 2 read as the
        /// preferred-mode byte. Bits 6 and 7 hold the authentication type, bits 8 to 10 the SIM
        /// init count and bit 12 the default-setting flag; bit 11 and bits 13 to 15 are ignored.
        /// Example: 0x1345 sets bits 0 and 2, with authentication type 1, init count 3 and default
        /// setting true.
        /// </summary>
        public override void UnPackGprsSettingsCsdGprs(TROM_gprs_settings gprs)
        {
            ushort flags = _reader.ReadUInt16();
            gprs.csd_gprs = new Tcsd_gprs();
            gprs.csd_gprs.default_USB_gsmU1 = System.Convert.ToBoolean(flags >> 0 & 0x0001);
            gprs.csd_gprs.use_default_GPRS_setting = System.Convert.ToBoolean(flags >> 1 & 0x0001);
            gprs.csd_gprs.GPRS_Preferred_mode = System.Convert.ToByte(flags >> 2 & 0x0001);
            gprs.csd_gprs.enable_directGSM_485 = System.Convert.ToBoolean(flags >> 3 & 0x0001);
            gprs.csd_gprs.enable_log_ppp_packets = System.Convert.ToBoolean(flags >> 4 & 0x0001);
            gprs.csd_gprs.enable_log_IPppp_packets = System.Convert.ToBoolean(flags >> 5 & 0x0001);
            gprs.csd_gprs.GPRS_authentication_type = System.Convert.ToByte(flags >> 6 & 0x0003);
            gprs.csd_gprs.num_Init_to_next_sim = System.Convert.ToByte(flags >> 8 & 0x0007);
            gprs.csd_gprs.default_GPRS_setting = System.Convert.ToBoolean(flags >> 12 & 0x0001);
        }

        /// <summary>
        /// Reads a fixed-size user name, skips 95 reserve bytes, reads a fixed-size password and
        /// skips 30 more bytes. Each string is cut at its first zero byte, so a field without a
        /// zero keeps its full size.
        /// </summary>
        public override void UnPackGprsSettingsAuthorization(TROM_gprs_settings gprs)
        {
            gprs.user_name_string = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.maxlength_user_name_string(Version)).TakeWhile(x => x != 0).ToArray());
            _reader.ReadBytes(95);
            gprs.password_string = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.maxlength_password_string(Version)).TakeWhile(x => x != 0).ToArray());
            _reader.ReadBytes(30);
        }

        public virtual void UnPackGprsSettingsAPN(TROM_gprs_settings gprs)
        {
            gprs.APN = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.maxlength_APN_string(Version)).TakeWhile(x => x != 0).ToArray());
        }

        /// <summary>
        /// The calls follow the byte order of the GPRS block, with APN read right after
        /// authorization. PackGprs must use the same order, because moving any step shifts every
        /// later field.
        /// </summary>
        public override void UnPackGprs(TROM_gprs_settings gprs)
        {
            UnPackGprsSettingsResetTimeout(gprs);
            UnPackGprsSettingsCsdGprs(gprs);
            UnPackGprsSettingsInfoString(gprs);
            UnPackGprsSettingsAuthorization(gprs);
            UnPackGprsSettingsAPN(gprs);
            UnPackGprsSettingsCommon(gprs);
            UnPackGprsSettingsPing(gprs);
            UnPackGprsSettingsRingTimeout(gprs);
            UnPackGprsSettingsWismo(gprs);
            UnPackGprsSettingsAnswers(gprs);
            UnPackGprsSettingsCommands(gprs);
            UnPackGprsSettingsMessages(gprs);
        }

        public override void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, ushort heapAddress)
        {
            // heapAddress counts 4-byte units, so address 10 starts the record at byte 40. The
            // reader works on a copy of the heap from that byte onward.
            int recordOffset = heapAddress * 4;
            ByteReader heapReader = new ByteReader(_model.heap.Skip(recordOffset).ToArray());

            // A record without this marker is ignored: nothing is added and the heap offset stays
            // where it was.
            ushort marker = heapReader.ReadUInt16();
            if (marker != 0x6405) { return; }
            byte parameterCount = heapReader.ReadByte(); //число параметров в последовательности
            byte parametersType = heapReader.ReadByte();
            TSequence_internal_parameters parameter = new TSequence_internal_parameters();
            parameter.num_internal_parameters = parameterCount;
            // Type byte example: 0xD0 gives coefficient type 0x10 from bits 0 to 5, float group 1
            // from bit 6 and divisor flag 1 from bit 7.
            byte coefficientType = (byte)(parametersType & 0x003F); //тип коэффициента
            parameter.float_group = (byte)(parametersType >> 6 & 0x0001); // группа данных коэффициентов
            parameter.delitel = (byte)(parametersType >> 7 & 0x0001); // делитель или умножитель

            // Float group 0 stores the coefficient as a 32-bit integer and any other value stores
            // it as a 32-bit float. Both forms take four bytes.
            if (parameter.float_group == 0) { parameter.long_koeff = heapReader.ReadInt32(); }
            else { parameter.float_koeff = heapReader.ReadSingle(); }

            // Only type 0x10 carries a second coefficient, which has the same form as the first.
            if (coefficientType == 0x0010)
            {
                //параметр с 2 коэффициентами
                if (parameter.float_group == 0) { parameter.long_koeffB = heapReader.ReadInt32(); }
                else { parameter.float_koeffB = heapReader.ReadSingle(); }
            }
            if (parameter.Adr_element2 == null) { parameter.Adr_element2 = new List<TSequence_internal_parameters_Adr_element>(); }
            for (int i = 0; i < parameter.num_internal_parameters; i++)
            {
                //цикл подключеннии элементов
                TSequence_internal_parameters_Adr_element A_element = new TSequence_internal_parameters_Adr_element();
                // Each element word holds the address in the low 13 bits (0 to 8191) and the
                // descriptor in the top 3 bits. For example, 0x2123 gives address 0x123 and
                // descriptor 1.
                ushort elementWord = heapReader.ReadUInt16();
                A_element.Adr_element = (ushort)((elementWord) & 0x1FFF);
                A_element.descriptor = (byte)((elementWord >> 13) & 0x0007); // тип элемента (0 - ТС, 1 - ТИ, 2 - виртуальный ТС)

                parameter.Adr_element2.Add(A_element);
            }

            // The reader position now equals the record size: 4 header bytes, 4 or 8 coefficient
            // bytes and 2 bytes per element. Three elements with one coefficient take 14 bytes.
            summ_parameters.index_Sequence_internal_parameters.Add(parameter);
            // Advances the heap offset to the end of this record, measured from byte recordOffset.
            RefreshHeapOffsetFour((int)(recordOffset + heapReader.BaseStream.Position));
        }

        public override void PackGprsSettingsCsdGprs(TROM_gprs_settings gprs)
        {
            ushort flags = 0;
            flags += System.Convert.ToByte(gprs.csd_gprs.default_USB_gsmU1);
            flags += (ushort)(System.Convert.ToByte(gprs.csd_gprs.use_default_GPRS_setting) << 1);
            flags += (ushort)(System.Convert.ToByte(gprs.csd_gprs.GPRS_Preferred_mode) << 2);
            flags += (ushort)(System.Convert.ToByte(gprs.csd_gprs.enable_directGSM_485) << 3);
            flags += (ushort)(System.Convert.ToByte(gprs.csd_gprs.enable_log_ppp_packets) << 4);
            flags += (ushort)(System.Convert.ToByte(gprs.csd_gprs.enable_log_IPppp_packets) << 5);
            // Masking keeps the authentication type in bits 6 and 7 and the init count in bits 8
            // to 10, so an init count of 9 is written as 1.
            flags += (ushort)(System.Convert.ToByte(gprs.csd_gprs.GPRS_authentication_type & 0b00000011) << 6);
            flags += (ushort)(System.Convert.ToByte(gprs.csd_gprs.num_Init_to_next_sim & 0b00000111) << 8);
            flags += (ushort)(System.Convert.ToByte(gprs.csd_gprs.default_GPRS_setting) << 12);

            _bytes.AddRange(System.BitConverter.GetBytes(flags));
        }

        public override void PackGprsSettingsAuthorization(TROM_gprs_settings gprs)
        {
            // A null name is written as empty. A shorter name is followed by zero bytes numbering
            // the limit minus the length minus one: with a limit of 32 and a 5-character name,
            // that is 26 bytes. A name at or over the limit gets no padding.
            string userName = gprs.user_name_string ?? "";
            _bytes.AddRange(SetStringToArray(userName));
            if (userName.Length < Encm3V5Constants.maxlength_user_name_string(Version))
            {
                _bytes.AddRangeMask((uint)(Encm3V5Constants.maxlength_user_name_string(Version) - userName.Length - 1), 0);
            }

            // The reserve bytes are written as 0xFF, while the reader skips them without checking
            // their value.
            _bytes.AddRangeMask(95, 255);

            // The password follows the same null and padding rules as the user name, then 30
            // reserve bytes of 0xFF close the block.
            string password = gprs.password_string ?? "";
            _bytes.AddRange(SetStringToArray(password ?? ""));
            if (password.Length < Encm3V5Constants.maxlength_password_string(Version))
            {
                _bytes.AddRangeMask((uint)(Encm3V5Constants.maxlength_password_string(Version) - password.Length - 1), 0);
            }

            _bytes.AddRangeMask(30, 255);
        }

        /// <summary>
        /// Pads the APN with zeros in the same way as the authorization strings, using the APN
        /// limit, and writes no reserve bytes after it.
        /// </summary>
        public virtual void PackGprsSettingsAPN(TROM_gprs_settings gprs)
        {
            string apn = gprs.APN ?? "";
            _bytes.AddRange(SetStringToArray(apn));
            if (apn.Length < Encm3V5Constants.maxlength_APN_string(Version))
            {
                _bytes.AddRangeMask((uint)(Encm3V5Constants.maxlength_APN_string(Version) - apn.Length - 1), 0);
            }
        }

        public override void PackGprs(TROM_gprs_settings gprs)
        {
            PackGprsSettingsResetTimeout(gprs);
            PackGprsSettingsCsdGprs(gprs);
            PackGprsSettingsInfoString(gprs);
            PackGprsSettingsAuthorization(gprs);
            PackGprsSettingsAPN(gprs);
            PackGprsSettingsCommon(gprs);
            PackGprsSettingsPing(gprs);
            PackGprsSettingsRingTimeout(gprs);
            PackGprsSettingsWismo(gprs);
            PackGprsSettingsAnswers(gprs);
            PackGprsSettingsCommands(gprs);
            PackGprsSettingsMessages(gprs);
        }

        /// <summary>
        /// Builds one record in its own list, in the layout that UnPackDeviceSumInternalTiSettings
        /// reads. Nothing goes into _bytes here; placing the record is left to the caller.
        /// </summary>
        public override List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
        {
            List<byte> bytes = new List<byte>();

            bytes.AddRange(System.BitConverter.GetBytes((ushort)0x6405));

            // The reader takes exactly this many element words, so this count has to match the
            // number of entries in Adr_element2.
            bytes.Add(parameter.num_internal_parameters);
            byte coefficientType;
            // The coefficient type is derived from the data rather than stored. A non-zero second
            // coefficient selects type 0x10 with two coefficients; otherwise type 7 with one is
            // used, so a second coefficient of zero is never written.
            if (parameter.float_group == 0)
            {
                if (parameter.long_koeffB == 0) { coefficientType = 0b00000111; } //только первый koeff
                else { coefficientType = 0x0010; } //второй коэффициент
            }
            else
            {
                if (parameter.float_koeffB == 0) { coefficientType = 0b00000111; } //только первый koeff 
                else { coefficientType = 0x0010; } //второй коэффициент
            }

            // The float group and divisor flag are masked to one bit each and added in bits 6 and
            // 7. Float group 1 and divisor 1 with two coefficients give 0x10 + 0x40 + 0x80 = 0xD0.
            byte parametersType = coefficientType;
            parametersType += System.Convert.ToByte((parameter.float_group & 0x0001) << 6);
            parametersType += System.Convert.ToByte((parameter.delitel & 0x0001) << 7);
            bytes.Add(parametersType);
            if (parameter.float_group == 0)
            {
                bytes.AddRange(System.BitConverter.GetBytes(parameter.long_koeff));
            }
            else
            {
                bytes.AddRange(System.BitConverter.GetBytes(parameter.float_koeff));
            }

            if (coefficientType == 0x0010)
            {
                //параметр с 2 коэффициентами
                if (parameter.float_group == 0) { bytes.AddRange(System.BitConverter.GetBytes(parameter.long_koeffB)); }
                else { bytes.AddRange(System.BitConverter.GetBytes(parameter.float_koeffB)); }
            }

            // The descriptor is masked to 3 bits and placed in bits 13 to 15 above the address.
            // Address 0x123 with descriptor 1 gives 0x2123.
            foreach (TSequence_internal_parameters_Adr_element A_element in parameter.Adr_element2)
            { //цикл подключеннии элементов
                ushort elementWord = A_element.Adr_element;
                elementWord += (ushort)((A_element.descriptor & 0x0007) << 13);
                bytes.AddRange(System.BitConverter.GetBytes(elementWord));
            }

            return bytes;
        }
    }
}
