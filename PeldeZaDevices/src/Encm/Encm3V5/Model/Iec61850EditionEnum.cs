namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Редакция стандарта МЭК 61850 в конфигурации: 0 - первая редакция (2003), 1 - редакция 2.0.
    /// The numbers are those of EditionEnum of the view model.
    /// </summary>
    public enum Iec61850EditionEnum
    {
        Edition_1 = 0,
        _2003 = Edition_1,
        Edition_2_0 = 1,
        Edition_Last = Edition_2_0
    }
}
