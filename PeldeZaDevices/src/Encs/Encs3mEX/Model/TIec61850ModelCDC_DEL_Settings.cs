/*
 * Builds the child tree for a DEL settings data object. The constructor creates three CMV_Settings
 * sub-objects for the phase pairs and six plain attribute nodes, giving each its wire name and
 * data type. It then appends all nine to the inherited Nodes collection in one fixed order. Each
 * property holds the node object that the constructor passes to Nodes.Add, so a child can be
 * reached either through its property or through Nodes. No edition or firmware check applies, so
 * the layout is the same for every model.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
/************************************************************
 * MMXU - Mearurements Unit
 * ******************************************/

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract()]
    public class TIec61850ModelCDC_DEL_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_CMV_Settings phsAB { get; set; }
        public TIec61850ModelCDC_CMV_Settings phsBC { get; set; }
        public TIec61850ModelCDC_CMV_Settings phsCA { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        /// <summary>
        /// The model is passed only to the three CMV_Settings children; the plain attribute nodes
        /// are built without it.
        /// </summary>
        public TIec61850ModelCDC_DEL_Settings(Encs3mEXModel model)
        {
            //phsAB	      struct     CMV_Settings
            //phsBC	      struct     CMV_Settings
            //phsCA	      struct     CMV_Settings
            //angRef	  ENUMERATED   Тип ссылочного напряжения
            //d	          VisString255
            //dU	      UnicodeString255
            //cdcNs	      VisString255
            //cdcName	  VisString255
            //dataNs	  VisString255
            phsAB = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsAB" };
            phsBC = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsBC" };
            phsCA = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsCA" };
            angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // The property is called Description but the node's Name is "d" (and "dU" for the
            // Unicode one below), so anything that finds a child by Name must use the short form.
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };


            // Insertion order fixes the child order in Nodes: the three phase pairs first, then
            // angRef, then the description and namespace strings.
            Nodes.Add(phsAB);
            Nodes.Add(phsBC);
            Nodes.Add(phsCA);
            Nodes.Add(angRef);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);

        }
    }
}
