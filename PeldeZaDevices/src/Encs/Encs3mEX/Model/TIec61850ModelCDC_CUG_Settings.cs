/*
 * Builds a fixed tree beneath a data-object node. The constructor creates each child data
 * attribute with its Name and, for most of them, a DataType. It keeps a reference to each child in
 * a property so callers can reach it without searching. It then appends the same child to the
 * inherited Nodes list.
 */
using System.Runtime.Serialization;
 
namespace PeldeZa.Devices.Encs.Encs3mEX.Model {

  [DataContract]
  public class TIec61850ModelCDC_CUG_Settings : TIec61850ModelCDC_NodeDO

  {
    /// <summary>
    /// SP_cur, SG_cur and SE_cur share one Name, so only the property holding each one, or its
    /// position in Nodes, tells them apart.
    /// </summary>
    public TIec61850ModelCDC_NodeDA SP_cur { get; set; }
    public TIec61850ModelCDC_NodeDA SG_cur { get; set; }
    public TIec61850ModelCDC_NodeDA SE_cur { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }


    public TIec61850ModelCDC_CUG_Settings(Encs3mEXModel model)
    {
      //Создаем
      SP_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
      SG_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
      SE_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
      d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

      //Добавляем дочерние элементы
      Nodes.Add(SP_cur);
      Nodes.Add(SG_cur);
      Nodes.Add(SE_cur);
      Nodes.Add(d);
      Nodes.Add(dU);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }

  }
}
