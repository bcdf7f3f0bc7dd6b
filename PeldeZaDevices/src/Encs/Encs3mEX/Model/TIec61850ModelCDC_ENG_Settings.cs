/*
 * Creates a fixed set of child data attributes under a data-object node: three ENUMERATED setVal
 * entries followed by string descriptors. Each child is built, stored in its own property and then
 * added to the inherited Nodes list, so the property and the tree entry point to the same child.
 */
using System.Runtime.Serialization;
 
namespace PeldeZa.Devices.Encs.Encs3mEX.Model {

  [DataContract]
  public class TIec61850ModelCDC_ENG_Settings : TIec61850ModelCDC_NodeDO

  {
    /// <summary>
    /// SP_setVal, SG_setVal and SE_setVal all carry the Name setVal and the ENUMERATED type. The
    /// property name, or the position among the added children, is what distinguishes them.
    /// </summary>
    public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }


    public TIec61850ModelCDC_ENG_Settings(Encs3mEXModel model)
    {
      //Создаем
      SP_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
      SG_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
      SE_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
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
