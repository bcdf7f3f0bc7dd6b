/*
 * Assembles a data-object node with thirteen child data attributes, all created in the
 * constructor. They are a status value with q and t, a group of sub-prefixed attributes, blkEna,
 * and the string descriptors. Each child is kept in a property and also appended to the inherited
 * Nodes list in a fixed order, so code can reach it either way.
 */
using System.Runtime.Serialization;
 
namespace PeldeZa.Devices.Encs.Encs3mEX.Model {

  [DataContract]
  public class TIec61850ModelCDC_ENS_Settings : TIec61850ModelCDC_NodeDO

  {
    public TIec61850ModelCDC_NodeDA stVal { get; set; }
    public TIec61850ModelCDC_NodeDA q { get; set; }
    public TIec61850ModelCDC_NodeDA t { get; set; }
    /// <summary>
    /// subEna and blkEna are the only BOOLEAN children here. subVal is ENUMERATED, the same type as
    /// stVal, and subID is a VISIBLE_STRING.
    /// </summary>
    public TIec61850ModelCDC_NodeDA subEna { get; set; }
    public TIec61850ModelCDC_NodeDA subVal { get; set; }
    public TIec61850ModelCDC_NodeDA subQ { get; set; }
    public TIec61850ModelCDC_NodeDA subID { get; set; }
    public TIec61850ModelCDC_NodeDA blkEna { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }


    public TIec61850ModelCDC_ENS_Settings(Encs3mEXModel model)
    {
      //Создаем
      stVal = new TIec61850ModelCDC_NodeDA { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
      // q, t and subQ are created without a DataType, so they keep the default value of that
      // property on TIec61850ModelCDC_NodeDA.
      q = new TIec61850ModelCDC_NodeDA { Name = "q" };
      t = new TIec61850ModelCDC_NodeDA { Name = "t" };
      subEna = new TIec61850ModelCDC_NodeDA { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
      subVal = new TIec61850ModelCDC_NodeDA { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
      subQ = new TIec61850ModelCDC_NodeDA { Name = "subQ" };
      subID = new TIec61850ModelCDC_NodeDA { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      blkEna = new TIec61850ModelCDC_NodeDA { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
      d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

      //Добавляем дочерние элементы
      Nodes.Add(stVal);
      Nodes.Add(q);
      Nodes.Add(t);
      Nodes.Add(subEna);
      Nodes.Add(subVal);
      Nodes.Add(subQ);
      Nodes.Add(subID);
      Nodes.Add(blkEna);
      Nodes.Add(d);
      Nodes.Add(dU);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }

  }
}
