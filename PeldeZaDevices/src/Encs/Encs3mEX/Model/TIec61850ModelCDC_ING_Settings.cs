/*
 * Holds the children of an ING entry, the integer twin of the ASG layout. There are three setVal
 * slots plus minVal, maxVal and stepSize, all integers, followed by descriptions and namespace
 * strings. All attributes and the units sub-object are built for every model. The edition only
 * decides whether units is listed after stepSize: 11 children for a null Standart or Edition 1, 12
 * otherwise.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850ModelCDC_ING_Settings : TIec61850ModelCDC_NodeDO {
    public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA minVal { get; set; }
    public TIec61850ModelCDC_NodeDA maxVal { get; set; }
    public TIec61850ModelCDC_NodeDA stepSize { get; set; }
    public TIec61850ModelCDC_Unit_Settings units { get; set; }
    public TIec61850ModelCDC_NodeDA Description { get; set; }
    public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }

    public TIec61850ModelCDC_ING_Settings(Encs3mEXModel model) {
      // The three setVal attributes below share the Name setVal and are all added to Nodes.
      // Lookups by Name alone therefore meet three matches.
      SP_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.INT32
      };

      SG_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.INT32
      };

      SE_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.INT32
      };

      minVal = new TIec61850ModelCDC_NodeDA {
	Name = "minVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.INT32
      };

      maxVal = new TIec61850ModelCDC_NodeDA {
	Name = "maxVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.INT32
      };

      // stepSize is declared INT32U, while the values and the minVal/maxVal limits are signed
      // INT32. The step is the only unsigned member here.
      stepSize = new TIec61850ModelCDC_NodeDA {
	Name = "stepSize",
	DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
      };

      Description = new TIec61850ModelCDC_NodeDA {
	Name = "d",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      UnicodeDescription = new TIec61850ModelCDC_NodeDA {
	Name = "dU",
	DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
      };

      cdcNs = new TIec61850ModelCDC_NodeDA {
	Name = "cdcNs",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      cdcName = new TIec61850ModelCDC_NodeDA {
	Name = "cdcName",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      dataNs = new TIec61850ModelCDC_NodeDA {
	Name = "dataNs",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      // units gets the same model as this entry and is kept on the property even when the Edition
      // 1 branch leaves it out of Nodes.
      units = new TIec61850ModelCDC_Unit_Settings(model) {
	Name = "units"
      };

      // A null Standart is treated like Edition 1. In both lists the one difference is units,
      // placed between stepSize and Description.
      if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1) {
	Nodes.Add(SP_setVal);
	Nodes.Add(SG_setVal);
	Nodes.Add(SE_setVal);
	Nodes.Add(minVal);
	Nodes.Add(maxVal);
	Nodes.Add(stepSize);
	Nodes.Add(Description);
	Nodes.Add(UnicodeDescription);
	Nodes.Add(cdcNs);
	Nodes.Add(cdcName);
	Nodes.Add(dataNs);
      } else {
	Nodes.Add(SP_setVal);
	Nodes.Add(SG_setVal);
	Nodes.Add(SE_setVal);
	Nodes.Add(minVal);
	Nodes.Add(maxVal);
	Nodes.Add(stepSize);
	Nodes.Add(units);
	Nodes.Add(Description);
	Nodes.Add(UnicodeDescription);
	Nodes.Add(cdcNs);
	Nodes.Add(cdcName);
	Nodes.Add(dataNs);
      }
    }
  }
}
