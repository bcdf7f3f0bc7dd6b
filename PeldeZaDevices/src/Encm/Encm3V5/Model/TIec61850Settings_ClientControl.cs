namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Настройки клиента IEC61850 для управления
    /// </summary>
    [DataContract]
    public class TIec61850Settings_ClientControl {
        /// <summary>
        /// Gets or sets тип значения 
        /// ST_BOOLEAN,
        /// ST_INTEGER,
        /// ST_UNSIGNED,
        /// ST_FLOAT,
        /// ST_BOOLEAN_VSB,   1-вкл 2-выкл VSBString
        /// ST_INTEGER_VSB,
        /// ST_UNSIGNED_VSB,
        /// ST_FLOAT_VSB
        /// </summary>
        [DataMember]
        public byte valueType { get;  set; }

        /// <summary>
        /// Gets or sets дополнение до 32 байт
        /// </summary>
        [DataMember]
        public byte valuePadding { get;  set; }

        /// <summary>
        /// Gets or sets on   - значение для включения
        /// ST_BOOLEAN   1/0
        /// ST_BOOLEAN_VSB  1/2
        /// </summary>
        [DataMember]
        public byte valueOn { get;  set; }

        /// <summary>
        /// Gets or sets off   - значение для включения
        /// ST_BOOLEAN   0/1
        /// ST_BOOLEAN_VSB  2/1
        /// </summary>
        [DataMember]
        public byte valueOff { get;  set; }

        /// <summary>
        /// Gets or sets Variant CtlModel  Control model for control permitted
        /// const uint8_t    CONTROL_MODEL_STATUS_ONLY      // Status only,доступно только чтение
        /// const uint8_t    CONTROL_MODEL_DIRECT_NORMAL     // Direct control with normal security,
        /// const uint8_t    CONTROL_MODEL_SBO_NORMAL        // SBO control with normal security,
        /// то, что необходимо
        /// </summary>
        [DataMember]
        public byte CtlModel { get; set; }

        /// <summary>
        /// Gets or sets Текст под ld для управления switchGGIO
        /// если ставишь имя то на это логическое устройство "с именем {0} " приплюсовывается строка 'CSWI_1'
        /// если этот параметр не задан, то через switchGGIO с именем unknown не работает, 
        /// без name есть обращение по ld="kpk" (example_client_control_uneti => aaMMS_TEST + Switchuneti/CSWI1 0 0 0 0 1))
        /// A domain-specific name for the logical device or domain
        /// если прописать  ld="MMS_TEST"      name="uneti" controlreference="uneti/CSWI1.Pos.Oper.ctlVal"
        /// </summary>
        [DataMember]
        public string Ld { get; set; }

        /// <summary>
        /// Gets or sets controlreference="kpk/CSWI1.Pos.Oper.ctlVal" - только так
        /// при отправке будет так выглядеть
        ///  {
        ///     "Control": {
        ///     "dom": "MMS_TEST", ld
        ///     "name": "Switchkpk" += CSWI_1,  name
        ///     "ctlNum": 0,
        ///     "Val": 1,                           доп параметр если есть
        ///     "CtlModel": 2,
        ///     "Test": true,                       дополнительный маркер если есть
        ///     "Check": {...},                     дополнительные параметры если есть
        ///     "orCat": 3,                         дополнительные параметры если есть
        ///     "orIdent": [...]                    дополнительные параметры если есть
        ///     }
        ///  }
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Description of control Originator category ##
        /// Control Origination Category that specifies the type of the originator that issued the control
        /// uint8_t
        /// orCat = 0: Not-supported.
        /// orCat = 1: Bay-control,  тип источника отправки команд (категория) 
        /// orCat = 2: Station-control, 
        /// orCat = 3: Remote-control,
        /// orCat = 4: Automatic-bay, 
        /// orCat = 5: Automatic-station, 
        /// orCat = 6: Automatic-remote, 
        /// orCat = 7: Maintenance, 
        /// orCat = 8: Process . 
        /// </summary>
        [DataMember]
        public byte orCat { get; set; }

        /// <summary>
        /// Gets or sets Опциональный UTF-8 идентификатор отправителя команды ответ - сконфигурированный на устройстве => DESIGN
        /// Оригинатор команды. "kpk_17"
        /// max size - 64 symbols
        /// UTF-8 xs:base64Binary
        /// </summary>
        [DataMember]
        public List<byte> orIdent { get; set; }

        /// <summary>
        /// Gets or sets Control Number / Номер команды управления для контроля
        /// must provide a control number with a range of 0 to 255.
        /// reports control number expected to be greater than or equal to the highest control number ever sent.
        /// modulus result is used to verify that the number falls between 0 and 255.
        /// ctlNum
        /// </summary>
        [DataMember]
        public byte ctlNum { get; set; }

        /// <summary>
        /// Gets or sets Параметры синхронициазции
        /// DONT USE Check - некорректные настройки отключает функцию вообще
        /// используется, если Clienplayer подпишется на "CSWI1.SynChk" 
        /// </summary>
        [DataMember]
        public TIec61850Settings_ControlCheck Check { get; set; }

        /// <summary>
        /// Gets or sets Тестирование команды
        /// используется, если Clienplayer подпишется на "CSWI1.Test" 
        /// true        0x85	uint8   1000-0101 b[2]=01
        /// </summary>
        [DataMember]
        public bool Test { get; set; }
    }

}
