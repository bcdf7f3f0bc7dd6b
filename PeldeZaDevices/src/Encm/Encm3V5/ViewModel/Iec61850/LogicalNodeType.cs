namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Values are implicit positions: None is 0, LPHD is 1, LLN0 is 2, PDIF is 3, so inserting a
    /// node renumbers every node after it. Member names are the four-letter class names, so
    /// ToString gives the class text.
    /// </summary>
    public enum LogicalNodeType
    {
        None,
        LPHD,
        LLN0,
    
        /// <summary>
        /// Names starting with P are protection functions, with values 3 to 30.
        /// </summary>
        PDIF, // трансформатор, дифференциальная защита
        PDIR,
        PDIS,
        PDOP, // защита от превышения активной мощности
        PDUP,
        PFRC, // защита по скорости изменения частоты 
        PHAR, // защита гармоник
        PHIZ, // защита от однофазного замыкания на землю
        PIOC, // максимальная токовая защита, МТЗ
        PMRI,
        PMSS, // защита от <заклинивания ротора> электродвигателей
        POPF,
        PPAM,
        PSCH, // логическая схема
        PSDE, // токовая защита с зависимостью от направления
        PTEF,
        PTOC, // мтз
        PTOF, // защита от превышения частоты
        PTOV, // защита от перенапряжения
        PTRC, // выходные реле
        PTTR, // тепловая защита
        PTUC, // мтз по снижению I
        PTUV, // защита от снижения напряжения 
        PUPF, // защита от снижения мощности
        PTUF, // защита от понижения частоты
        PVOC, // обратнозависимая от напряжения токовая защита
        PVPH, // контроль превышения напряжения
        PZSU,
        /// <summary>
        /// R names, protection-related, run from RDRE at 31 to RSYN at 40.
        /// </summary>
        RDRE, // регистратор аварий
        RADR, // регистратор переменного тока
        RBDR, // регистратор дискретных сигналов
        RDRS, // запись информации о работе оборудования
        RBRF, // контроль неисправности выкл.
        RDIR, // индикатор направления к.з. 
        RFLO, // локатор повреждения
        RPSB, // обнаружение раскачивания
        RREC, // автоматика повторного включения
        RSYN, // синхронизация
        /// <summary>
        /// C names, for control, take values 41 to 45.
        /// </summary>
        CALH, // объединение сигналов тревоги и аварий
        CCGR, // управление системой охлаждения
        CILO, // блокировка выполнения функций
        CPOW, // контроль своевременности комманд
        CSWI, // контроль коммутационной аппаратуры - выключателя
        GAPC,
        GGIO, // входы/выходы общего технологического назначения
        GSAL,  // обобщенный аппарат тревог
        IARC, // архивирование событий, ввод команд 
        IHMI, // человеко-машинный интерфейс
        ITCI, // взаимодействие по разным средствам коммуникации 
        ITMI,
        ANCR,
        ARCO,
        ATCC, // автомат. управление 
        AVCO,
        /// <summary>
        /// M names, for metering and measurement, run from MDIF at 57 to MSTA at 64.
        /// </summary>
        MDIF, // дифференциальные измерения токов и напряжений в разных точках
        MHAI, // искажения гармоники 
        MHAN, // аномалии гармоники 
        MMTR, // тарификация 
        MMXN, // проч. величины без фиксированного логического узла
        MMXU, // измерение переменного тока и напряжения 
        MSQI, // последовательность несимметрии токов и напряжений
        MSTA, // суммарные статистические измерения 
        SARC, // пресечение дуги 
        SIMG,
        SIML, // сигнализация уровня 
        SPDC,  // мониторинг движения
        /// <summary>
        /// Switchgear XCBR and XSWI are 69 and 70; TCTR and TVTR follow at 71 and 72.
        /// </summary>
        XCBR,
        XSWI, // линейный разъединитель - характеристики 
        TCTR, // измерительный трансформатор тока
        TVTR, // измерительный трансформатор напряжения
        YEFN,  // дугогасящая катушка 
        YLTC, // регулировка под нагрузкой
        YPSH, // шунтирующий реактор 
        YPTR,  // силовой трансформатор (обмотки) 
        /// <summary>
        /// Z names run from ZAXN at 77 to ZTCR at 91, the highest value.
        /// </summary>
        ZAXN,
        ZBAT, // аккумуляторная батарея
        ZBSH,
        ZCAB, // кабель 
        ZCAP, // батарея конденсаторов 
        ZCON, // преобразователь 
        ZGEN, // генератор 
        ZGIL,
        ZLIN,
        ZMOT, // электродвигатель
        ZREA, // реактор 
        ZRRC, // компенсирующая реактивную мощность 
        ZSAR, // разрядник 
        ZTCF, // частотно-регулируемый привод 
        ZTCR, // тиристорный управляемый реактор
    }

}
