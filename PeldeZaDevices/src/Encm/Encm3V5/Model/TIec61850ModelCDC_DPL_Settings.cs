/*
 * Builds the device nameplate data object as a set of named string and float attribute nodes. The
 * constructor creates all twenty nodes. It then appends either nine or twenty of them to the
 * inherited Nodes collection, depending on the IEC 61850 edition in model.Iec61850.Standart, and
 * treats a missing Standart as edition 1. The edition 1 list has no d or dU description nodes.
 * Edition 2 adds them along with the name, owner, operator, coordinate and mRID attributes.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract()]
    public class TIec61850ModelCDC_DPL_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA vendor { get; set; }
        public TIec61850ModelCDC_NodeDA HardwareRevision { get; set; }
        public TIec61850ModelCDC_NodeDA SoftwareRevision { get; set; }
        public TIec61850ModelCDC_NodeDA serNum { get; set; }
        /// <summary>
        /// _model holds the node named "model" and da_name the node named "name". The tree uses
        /// these Name strings, not the property names.
        /// </summary>
        public TIec61850ModelCDC_NodeDA _model { get; set; }
        public TIec61850ModelCDC_NodeDA location { get; set; }
        public TIec61850ModelCDC_NodeDA da_name { get; set; }
        public TIec61850ModelCDC_NodeDA owner { get; set; }
        public TIec61850ModelCDC_NodeDA ePSName { get; set; }
        public TIec61850ModelCDC_NodeDA primeOper { get; set; }
        public TIec61850ModelCDC_NodeDA secondOper { get; set; }
        public TIec61850ModelCDC_NodeDA latitude { get; set; }
        public TIec61850ModelCDC_NodeDA longitude { get; set; }
        public TIec61850ModelCDC_NodeDA altitude { get; set; }
        public TIec61850ModelCDC_NodeDA MasterResourceId { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Узел «Паспортные данные устройства»
        /// </summary>
        public TIec61850ModelCDC_DPL_Settings(Encm3V5Model model)
        {
            // Every node here gets a DataType. All text attributes are VISIBLE_STRING except dU,
            // which is UNICODE_STRING, and latitude, longitude and altitude are FLOAT32.
            this.vendor = new TIec61850ModelCDC_NodeDA() { Name = "vendor", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.HardwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "hwRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.SoftwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "swRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.serNum = new TIec61850ModelCDC_NodeDA() { Name = "serNum", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this._model = new TIec61850ModelCDC_NodeDA() { Name = "model", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.location = new TIec61850ModelCDC_NodeDA() { Name = "location", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // Начиная со второго редактора
            this.da_name = new TIec61850ModelCDC_NodeDA() { Name = "name", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // The nodes created from name onward, eleven of them including d and dU, are added
            // only by the edition 2 branch. Under edition 1 they remain unattached objects
            // reachable only through their properties.
            this.owner = new TIec61850ModelCDC_NodeDA() { Name = "owner", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.ePSName = new TIec61850ModelCDC_NodeDA() { Name = "ePSName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.primeOper = new TIec61850ModelCDC_NodeDA() { Name = "primeOper", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.secondOper = new TIec61850ModelCDC_NodeDA() { Name = "secondOper", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // The three coordinate attributes are the only non-string nodes in this object.
            this.latitude = new TIec61850ModelCDC_NodeDA() { Name = "latitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            this.longitude = new TIec61850ModelCDC_NodeDA() { Name = "longitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            this.altitude = new TIec61850ModelCDC_NodeDA() { Name = "altitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            this.MasterResourceId = new TIec61850ModelCDC_NodeDA() { Name = "mRID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            // === Выбор варианта модели ===
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Модель первого редактора
                this.Nodes.Add(this.vendor);
                // Edition 1 list: nine children, with cdcNs, cdcName and dataNs coming right after
                // location.
                this.Nodes.Add(this.HardwareRevision);
                this.Nodes.Add(this.SoftwareRevision);
                this.Nodes.Add(this.serNum);
                this.Nodes.Add(this._model);
                this.Nodes.Add(this.location);
                this.Nodes.Add(this.CdcNamespace);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
            else
            {
                //  Модель второго редактора
                this.Nodes.Add(this.vendor);
                // Edition 2 keeps the first six and the last three children of the edition 1 list
                // in the same relative order. It inserts the eleven extra nodes between location
                // and cdcNs.
                this.Nodes.Add(this.HardwareRevision);
                this.Nodes.Add(this.SoftwareRevision);
                this.Nodes.Add(this.serNum);
                this.Nodes.Add(this._model);
                this.Nodes.Add(this.location);
                this.Nodes.Add(this.da_name);
                this.Nodes.Add(this.owner);
                this.Nodes.Add(this.ePSName);
                this.Nodes.Add(this.primeOper);
                this.Nodes.Add(this.secondOper);
                this.Nodes.Add(this.latitude);
                this.Nodes.Add(this.longitude);
                this.Nodes.Add(this.altitude);
                this.Nodes.Add(this.MasterResourceId);
                // d and dU follow mRID, so in edition 2 the description nodes sit just before
                // cdcNs, cdcName and dataNs, the same position they have in the CMV and CSD trees.
                this.Nodes.Add(this.Description);
                this.Nodes.Add(this.DescriptionUnicode);
                this.Nodes.Add(this.CdcNamespace);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }

        }

    }
}
