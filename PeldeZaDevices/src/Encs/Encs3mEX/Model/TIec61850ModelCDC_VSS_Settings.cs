/*
 * Creates a data-object node with a string stVal, q, t and the string descriptors. Each child is
 * built in the constructor, kept in a property and appended to the inherited Nodes list in the
 * order of the calls below.
 */
using System.Runtime.Serialization;
 
namespace PeldeZa.Devices.Encs.Encs3mEX.Model {

  [DataContract]
  public class TIec61850ModelCDC_VSS_Settings : TIec61850ModelCDC_NodeDO

  {
    public TIec61850ModelCDC_NodeDA stVal { get; set; }
    public TIec61850ModelCDC_NodeDA q { get; set; }
    public TIec61850ModelCDC_NodeDA t { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }


    public TIec61850ModelCDC_VSS_Settings(Encs3mEXModel model)
    {
      //Создаем
      stVal = new TIec61850ModelCDC_NodeDA { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      // q and t are created without a DataType and keep the default value of that property on
      // TIec61850ModelCDC_NodeDA.
      q = new TIec61850ModelCDC_NodeDA { Name = "q" };
      t = new TIec61850ModelCDC_NodeDA { Name = "t" };
      d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

      //Добавляем дочерние элементы
      Nodes.Add(stVal);
      Nodes.Add(q);
      Nodes.Add(t);
      Nodes.Add(d);
      Nodes.Add(dU);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }

  }
}
