/*
 * Builds a point settings node whose child count depends on the model's edition: xVal and yVal
 * always, and zVal only for a non-default edition. All three FLOAT32 attributes are created every
 * time, so zVal is set as a property even when it is left out of Nodes.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_Point_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA xVal { get; set; }

        public TIec61850ModelCDC_NodeDA yVal { get; set; }

        public TIec61850ModelCDC_NodeDA zVal { get; set; }

        public TIec61850ModelCDC_Point_Settings(Encs3mEXModel model)
        {
            // model and model.Iec61850 must be non-null, since the edition check below
            // dereferences both. Only a null Standart is handled.
            xVal = new TIec61850ModelCDC_NodeDA
            {
                Name = "xVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            yVal = new TIec61850ModelCDC_NodeDA
            {
                Name = "yVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            zVal = new TIec61850ModelCDC_NodeDA
            {
                Name = "zVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };

            // If there is no Standart, or its Edition equals default(Iec61850EditionEnum), the
            // point gets only xVal and yVal, two children. Any other edition gives three.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == default(Iec61850EditionEnum))
            {
              Nodes.Add(xVal);
              Nodes.Add(yVal);
            }
            else
            {
              // The three-child branch keeps xVal and yVal first, so their positions match the
              // two-child case.
              Nodes.Add(xVal);
              Nodes.Add(yVal);
              Nodes.Add(zVal);
            }
        }
    }
}
