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

        // Firmware builds named by the limit tables (Encs3mEXConstants), each standing for the
        // settings version it came with. The tables fix only their order; the versions are
        // assigned in that order (release dates in the names).
        v29_S01_180507_s01 = V02,
        v59_180613 = V03,
        v36_180720 = V04,
        // The 50K IEC 61850 heap (40960 bytes more) is where the image grows by 41000: V05 -> V06
        // (V04 -> V05 grows by 5224 only).
        v38_180730 = V06,
        v61_s01_190305_s01 = V06,
        v64_190311 = V07,
        v64_190311_gb_s04jz0118_f06_2019__00_s01 = V07,
        v72_190528_kl02_DCB = V08,
        v88_tz_05_p27_ = V09,
        // In build-number order, not by the 150623 in its name: as V01 it would give V01-V06 the
        // fixed 100 data sets of 100 parameters (40800 bytes), which their images have no room
        // for (V01: 516296 bytes after the device heap, 510260 of them IEC heap, model and
        // common). Behind v72_190528_kl02_DCB its data-set limits are never reached.
        v93_97_005_150623 = V09,
        // The 64K IEC 61850 heap of this build is in no settings version the drivers give a
        // length for: V15-V17 (761488, 761568) hold V07's IEC 61850 part and grow only by the
        // device heap (10K to 32K), so it comes after V17.
        v88_tz_05_p27_150_ = V17 + 1,
        v100_eure_190815 = V10,
        v101_tz01_190906_s05 = V11,
        v101_tz01_190906_s05_2_gb_98_ = V12,
        v101_tz01_190906_s05_2_gb_95_ = V13,
        v101_tz01_190906_s05_2_gb_93_ = V14,

        /// <summary>
        /// Last is an alias, not a separate version, and Enum.GetName may return Last for its
        /// number.
        /// </summary>
        Last = V16
    }
}
