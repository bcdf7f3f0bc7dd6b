using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
  #region стандарт МЭК
  
  /// <summary>
  /// Ver1.0 настройки стандарта МЭК-61850
  /// </summary>
  [DataContract]
  public class TIec61850SettingsStandart
  {
    /// <summary>
    /// This member is serialized through the data contract, so renaming or retyping it affects
    /// previously saved settings.
    /// </summary>
    [DataMember]
    //МЭК-61850 редакция
    public Iec61850EditionEnum Edition { get; set; }
    /// <summary>
    /// Despite the Is prefix, this is a byte holding a profile number, not a bool.
    /// </summary>
    [DataMember]
    //тип МЭК-61850 профиля до пречислению в конструкторе объекта
    public byte IsCorporateProfile { get; set; }
  }
#endregion
  #region клиентское управление
  /// <summary>
  /// Ver1.0 настройки элемента управления
  /// </summary>
  [DataContract]
  public class TIec61850Settings_ClientControl
  {
    /// <summary>
    /// Each of these byte fields holds a small code from the listed set. No range check is made
    /// here.
    /// </summary>
    [DataMember]
    //тип управляющего сигнала 0-boolean/1-enum
    public byte valueType { get; set; }
    [DataMember]
    //способ циклического выключения 0-boolean/1-inversion
    public byte valuePadding { get; set; }
    /// <summary>
    /// The codes in the comment are what the bytes stand for; the property itself accepts any value
    /// from 0 to 255.
    /// </summary>
    [DataMember]
    //способ включения 0-boolean(on:1,off:0)/1-impulse(on:255,off:0)/1-reverseImpulse(on:1,off:0)/2-valid(on:1:off:0)/3-reverseValid(on:0:off:1)
    public byte valueOn { get; set; }
    [DataMember]
    //способ выключения 0-boolean(off:0)/2-invalid(off:0)/3-reverseInvalid(off:1)
    public byte valueOff { get; set; }
    [DataMember]
    //способ управления 0-status-only/1-direct-with-normal-security/2-direct-with-enhanced-security/3-sbostatus-only/4-sbo-with-normal-security/5 -sbo-with-enhanced-security
    public byte CtlModel { get; set; }
    /// <summary>
    /// Ld is a string here, whereas the data-set parameter below stores Ld as UInt16.
    /// </summary>
    [DataMember]
    //логическое устройство управления
    public string Ld { get; set; }
    [DataMember]
    //логический узел управления
    public string Name { get; set; }
    [DataMember]
    //категория инициатора команды //0-не определен/1-удаленное/2-локальное по месту/3-автоматическое/4-удаленное перекрестное/5-резервированное/6-отслеживание и обработка/7-ИРТ1/8-ИРТ2/9-ИРТ3/10-ИРТ4
    public byte orCat { get; set; }
    /// <summary>
    /// The identifier is stored as raw bytes. The 64-symbol limit is not enforced by this property,
    /// and the list may be null.
    /// </summary>
    [DataMember]
    //идентификатор инициатора команды (до 64 символов)
    public List<byte> orIdent { get; set; }
    /// <summary>
    /// Because the field is a byte, the stated range 0..255 is exactly the full range of the type.
    /// </summary>
    [DataMember]
    //номер команды (0..255)
    public byte ctlNum { get; set; }
    /// <summary>
    /// Check may be null. It is not created by this class.
    /// </summary>
    [DataMember]
    //логическое условие выполнения операции
    public TIec61850Settings_ControlCheck Check { get; set; }
    [DataMember]
    //признак тестового режима команды
    public bool Test { get; set; }
  }
  /// <summary>
  /// Ver1.0 настройки условия выполнения операции
  /// </summary>
  [DataContract]
  public class TIec61850Settings_ControlCheck
  {
    /// <summary>
    /// Both flags default to false when not set or not present in serialized data.
    /// </summary>
    [DataMember]
    // блокировка синхронизма при выполнении упарвляющей операции
    public bool synchrocheck { get; set; }
    [DataMember]
    // блокировка при выполнении упарвляющей операции
    public bool interlock_check { get; set; }
  }
  #endregion
  #region наборы данных
  /// <summary>
  /// Ver1.0 Настройки параметра набора данных МЭК-61850
  /// </summary>
  [DataContract]
  public class TIec61850SettingsDataSetParameter
  {
    /// <summary>
    /// Ld is a UInt16 number here, from 0 to 65535, not a name string.
    /// </summary>
    [DataMember]
    //логическое устройство набора уставок
    public UInt16 Ld { get; set; }
    /// <summary>
    /// Path is taken as given, with no validation, and may be null.
    /// </summary>
    [DataMember]
    //путь к источнику данных набора уставок
    public String Path { get; set; }
  }
  #endregion
}
