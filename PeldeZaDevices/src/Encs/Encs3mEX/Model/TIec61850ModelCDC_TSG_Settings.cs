/*
 * Builds a data-object node with three pairs of time settings plus the string descriptors. Each
 * pair is a setTm attribute followed by a setCal subtree. The calendar subtrees come from
 * TIec61850ModelCDC_CalendarTime_Settings, which receives the model and builds its own children.
 * The constructor then appends every child, pairs first, to the inherited Nodes list.
 */
using System.Runtime.Serialization;
 
namespace PeldeZa.Devices.Encs.Encs3mEX.Model {

  [DataContract]
  public class TIec61850ModelCDC_TSG_Settings : TIec61850ModelCDC_NodeDO

  {
    /// <summary>
    /// The SP, SG and SE pairs reuse the Names setTm and setCal. As a result, each of those two
    /// names appears three times among the children, told apart only by property or position.
    /// </summary>
    public TIec61850ModelCDC_NodeDA SP_setTm { get; set; }
    public TIec61850ModelCDC_CalendarTime_Settings SP_setCal { get; set; }
    public TIec61850ModelCDC_NodeDA SG_setTm { get; set; }
    public TIec61850ModelCDC_CalendarTime_Settings SG_setCal { get; set; }
    public TIec61850ModelCDC_NodeDA SE_setTm { get; set; }
    public TIec61850ModelCDC_CalendarTime_Settings SE_setCal { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }


    public TIec61850ModelCDC_TSG_Settings(Encs3mEXModel model)
    {
      //Создаем
      SP_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm" };
      SP_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
      SG_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm" };
      SG_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
      SE_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm" };
      SE_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
      d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

      //Добавляем дочерние элементы
      Nodes.Add(SP_setTm);
      Nodes.Add(SP_setCal);
      Nodes.Add(SG_setTm);
      Nodes.Add(SG_setCal);
      Nodes.Add(SE_setTm);
      Nodes.Add(SE_setCal);
      Nodes.Add(d);
      Nodes.Add(dU);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }

  }
}
