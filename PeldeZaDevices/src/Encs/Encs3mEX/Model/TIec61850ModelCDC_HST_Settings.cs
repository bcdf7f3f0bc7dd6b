/*
 * Builds a nested data-object tree. It contains an hstVal container of INT32 elements, q and t,
 * two INT16U counters, an hstRangeC container of cell subtrees, three unit subtrees and string
 * descriptors. Unlike the flat builders, it creates further NodeDO containers with children of
 * their own. It also passes the model to the Cell and Unit settings constructors, which build
 * their own subtrees. Each child is stored in a property and appended to the inherited Nodes list
 * in declaration order.
 */
using System.Runtime.Serialization;
 
namespace PeldeZa.Devices.Encs.Encs3mEX.Model {

  [DataContract]
  public class TIec61850ModelCDC_HST_Settings : TIec61850ModelCDC_NodeDO

  {
    /// <summary>
    /// hstVal and hstRangeC are typed as NodeDO rather than NodeDA because they act as containers
    /// whose own Nodes hold bracket-indexed elements.
    /// </summary>
    public TIec61850ModelCDC_NodeDO hstVal { get; set; }
    public TIec61850ModelCDC_NodeDA q { get; set; }
    public TIec61850ModelCDC_NodeDA t { get; set; }
    public TIec61850ModelCDC_NodeDA numPts { get; set; }
    public TIec61850ModelCDC_NodeDO hstRangeC { get; set; }
    public TIec61850ModelCDC_Unit_Settings xUnits { get; set; }
    public TIec61850ModelCDC_Unit_Settings yUnits { get; set; }
    public TIec61850ModelCDC_Unit_Settings units { get; set; }
    public TIec61850ModelCDC_NodeDA maxPts { get; set; }
    public TIec61850ModelCDC_NodeDA xd { get; set; }
    public TIec61850ModelCDC_NodeDA xdU { get; set; }
    public TIec61850ModelCDC_NodeDA yd { get; set; }
    public TIec61850ModelCDC_NodeDA ydU { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }


    public TIec61850ModelCDC_HST_Settings(Encs3mEXModel model)
    {
      //Создаем
      hstVal = new TIec61850ModelCDC_NodeDO { Name = "hstVal" };
      // The loop runs exactly once, for i = 0, so hstVal holds one INT32 element named "[0]".
      // Raising the bound to 3 would add "[0]", "[1]" and "[2]", each name built by string.Format
      // with the index inside brackets.
      for (int i = 0; i < 1; i++)
        hstVal.Nodes.Add(new TIec61850ModelCDC_NodeDA { Name = string.Format("[{0}]", i), DataType = TIec61850ModelCDC_DataTypeEnum.INT32 });
      q = new TIec61850ModelCDC_NodeDA { Name = "q" };
      t = new TIec61850ModelCDC_NodeDA { Name = "t" };
      // numPts and maxPts are both INT16U, so each holds an unsigned 16-bit value from 0 to 65535.
      numPts = new TIec61850ModelCDC_NodeDA { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
      hstRangeC = new TIec61850ModelCDC_NodeDO { Name = "hstRangeC" };
      // This is the same single-pass loop as for hstVal: hstRangeC gets one Cell_Settings child
      // named "[0]", and the model is handed to that child's constructor.
      for (int i = 0; i < 1; i++)
        hstRangeC.Nodes.Add(new TIec61850ModelCDC_Cell_Settings(model) { Name = string.Format("[{0}]", i) });
      // The three Unit_Settings subtrees come from one class built with the same model and differ
      // only in the Name set here.
      xUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "xUnits" };
      yUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "yUnits" };
      units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
      maxPts = new TIec61850ModelCDC_NodeDA { Name = "maxPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
      xd = new TIec61850ModelCDC_NodeDA { Name = "xd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      xdU = new TIec61850ModelCDC_NodeDA { Name = "xdU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      yd = new TIec61850ModelCDC_NodeDA { Name = "yd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      ydU = new TIec61850ModelCDC_NodeDA { Name = "ydU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

      //Добавляем дочерние элементы
      Nodes.Add(hstVal);
      Nodes.Add(q);
      Nodes.Add(t);
      Nodes.Add(numPts);
      Nodes.Add(hstRangeC);
      Nodes.Add(xUnits);
      Nodes.Add(yUnits);
      Nodes.Add(units);
      Nodes.Add(maxPts);
      Nodes.Add(xd);
      Nodes.Add(xdU);
      Nodes.Add(yd);
      Nodes.Add(ydU);
      Nodes.Add(d);
      Nodes.Add(dU);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }

  }
}
