/*
 * Creates a data-object node with three VISIBLE_STRING setVal attributes followed by the string
 * descriptors. The constructor builds each child, stores it in its own property and appends it to
 * the inherited Nodes list in declaration order.
 */
using System.Runtime.Serialization;
 
namespace PeldeZa.Devices.Encs.Encs3mEX.Model {

  [DataContract]
  public class TIec61850ModelCDC_VSG_Settings : TIec61850ModelCDC_NodeDO

  {
    /// <summary>
    /// This builder has the same shape as the ENG one, except that the three setVal entries are
    /// VISIBLE_STRING instead of ENUMERATED. They share one Name and are told apart only by
    /// property or position.
    /// </summary>
    public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }


    public TIec61850ModelCDC_VSG_Settings(Encs3mEXModel model)
    {
      //Создаем
      SP_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      SG_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      SE_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

      //Добавляем дочерние элементы
      Nodes.Add(SP_setVal);
      Nodes.Add(SG_setVal);
      Nodes.Add(SE_setVal);
      Nodes.Add(d);
      Nodes.Add(dU);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }

  }
}
