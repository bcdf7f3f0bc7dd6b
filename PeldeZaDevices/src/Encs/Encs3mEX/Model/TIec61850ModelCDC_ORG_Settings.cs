/*
 * Creates a data-object node holding twelve child data attributes. Eleven are VISIBLE_STRING or
 * UNICODE_STRING and one, tstEna, is BOOLEAN. Every child is built in the constructor with an
 * explicit DataType, held in a property for direct access and appended to the inherited Nodes list
 * in a fixed order.
 */
using System.Runtime.Serialization;
 
namespace PeldeZa.Devices.Encs.Encs3mEX.Model {

  [DataContract]
  public class TIec61850ModelCDC_ORG_Settings : TIec61850ModelCDC_NodeDO

  {
    /// <summary>
    /// setSrcRef, setTstRef, setSrcCB, setTstCB and intAddr are declared as plain VISIBLE_STRING
    /// attributes. Nothing in this class checks or constrains their content.
    /// </summary>
    public TIec61850ModelCDC_NodeDA setSrcRef { get; set; }
    public TIec61850ModelCDC_NodeDA setTstRef { get; set; }
    public TIec61850ModelCDC_NodeDA setSrcCB { get; set; }
    public TIec61850ModelCDC_NodeDA setTstCB { get; set; }
    public TIec61850ModelCDC_NodeDA intAddr { get; set; }
    public TIec61850ModelCDC_NodeDA tstEna { get; set; }
    public TIec61850ModelCDC_NodeDA purpose { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }


    public TIec61850ModelCDC_ORG_Settings(Encs3mEXModel model)
    {
      //Создаем
      setSrcRef = new TIec61850ModelCDC_NodeDA { Name = "setSrcRef", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      setTstRef = new TIec61850ModelCDC_NodeDA { Name = "setTstRef", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      setSrcCB = new TIec61850ModelCDC_NodeDA { Name = "setSrcCB", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      setTstCB = new TIec61850ModelCDC_NodeDA { Name = "setTstCB", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      intAddr = new TIec61850ModelCDC_NodeDA { Name = "intAddr", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      // tstEna is the only non-string child. It is the sixth child added, so code that reads the
      // children by type meets BOOLEAN only at that position.
      tstEna = new TIec61850ModelCDC_NodeDA { Name = "tstEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
      purpose = new TIec61850ModelCDC_NodeDA { Name = "purpose", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
      cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
      dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

      //Добавляем дочерние элементы
      Nodes.Add(setSrcRef);
      Nodes.Add(setTstRef);
      Nodes.Add(setSrcCB);
      Nodes.Add(setTstCB);
      Nodes.Add(intAddr);
      Nodes.Add(tstEna);
      Nodes.Add(purpose);
      Nodes.Add(d);
      Nodes.Add(dU);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }

  }
}
