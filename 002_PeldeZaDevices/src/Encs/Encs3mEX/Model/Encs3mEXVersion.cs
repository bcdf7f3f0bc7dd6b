using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Each version carries an explicit number equal to its suffix (V09 is 9), so moving members
    /// changes no value; reusing a number would make two versions indistinguishable.
    /// </summary>
    public enum Encs3mEXVersion
    {
        /// <summary>
        /// Версия начальная
        /// </summary>
        V01 = 1,
        V02 = 2,
        V03 = 3,
        /// <summary>
        /// Сверка типов устройств
        /// </summary>
        V04 = 4,
        /// <summary>
        /// Доработка типа устройств для сверки устройств
        /// </summary>
        V05 = 5,
        V06 = 6,
        /// <summary>
        /// В теле команды параметризации передаем выделение цвета параметра
        /// </summary>
        V07 = 7,
        /// <summary>
        /// Для группы, ошибки, назначен параметр float, длина элемента точки опроса float. (Ошибка в прошивке)
        /// </summary>
        V08 = 8,
        /// <summary>
        /// Iec 104 2013
        /// </summary>
        V09  = 9,
        /// <summary>
        /// Добавили новый протокол "Modbus" 
        /// </summary>
        V10 = 10,
        V11 = 11,
        /// <summary>
        /// Добавили новый драйвер "Модуль дискретного ввода/вывода Мирта-4DO" и TuMirtek
        /// </summary>
        V12 = 12,
        /// <summary>
        /// Добавили новый вариант настройки учета энергии "Декрет № 1101-1"
        /// </summary>
        V13 = 13,
        V14 = 14,
        V15 = 15,
        /// <summary>
        /// Добавили новый протокол "IEC61850 client"
        /// </summary>
        V16 = 16,
        /// <summary>
        /// Изменен Modbus для ASDU и Adress
        /// </summary>
        V17 = 17,

        /// <summary>
        /// Last is an alias, not a separate version, and Enum.GetName may return Last for its
        /// number.
        /// </summary>
        Last = V16
    }
}
