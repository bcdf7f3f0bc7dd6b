using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Each Description is the member's own number as text, so label and value must change
    /// together. Values are sparse, odd up to 15, then 30 to 37, so they are not array indexes.
    /// </summary>
    public enum KadrTypeEnum
    {

        //АЦП Тип 1
        [Description("1")]
        Kadr1 = 1,

        //Дельта-АЦП
        [Description("3")]
        Kadr3 = 3,

        //АЦП Тип 2
        [Description("5")]
        Kadr5 = 5,

        //АЦП Тип 3
        [Description("7")]
        Kadr7 = 7,

        //АЦП RMS Тип 1
        [Description("9")]
        Kadr9 = 9,

        //Квадрометр
        [Description("11")]
        Kadr11 = 11,

        //Фаза - Угол
        [Description("13")]
        Kadr13 = 13,

        //Промежуточный результат измерения
        [Description("15")]
        Kadr15 = 15,

        //Напряжение RAW DATA
        [Description("30")]
        Kadr30 = 30,

        //Ток RAW DATA
        [Description("31")]
        Kadr31 = 31,

        //Весь канал
        [Description("32")]
        Kadr32 = 32,

        //Разностный канал (раскачка I>0)
        [Description("33")]
        Kadr33 = 33,

        //АЦП RMS Тип2
        [Description("34")]
        Kadr34 = 34,

        //Раcчетные данные Тип1
        [Description("35")]
        Kadr35 = 35,

        //Фаза - Угол
        [Description("36")]
        Kadr36 = 36,

        //Расчетные данные Тип 3
        [Description("37")]
        Kadr37 = 37,

    }
}
