namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Тип ТИ интегральной группы: целое (слово) или с плавающей запятой (коды GroupTitTypeEnum)
    /// </summary>
    public enum TIType
    {
        TiWord = GroupTitTypeEnum.tit_long,
        TiFloat = GroupTitTypeEnum.tit_float,
    }
}
