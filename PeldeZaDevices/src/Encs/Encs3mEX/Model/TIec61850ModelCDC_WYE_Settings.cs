/*
 * Builds the child tree for a WYE settings data object. It holds six CMV_Settings sub-objects for
 * phases A, B and C, neutral, net and residual, plus enumerated, boolean and string attributes.
 * Every node is created first, and the layout is chosen only afterwards from
 * model.Iec61850.Standart, so the model's standard edition must be set before construction. The
 * two layouts differ only in phsToNeut, which is inserted right after angRef for edition 2 and
 * left out of Nodes otherwise.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
/************************************************************
 * MMXU - Mearurements Unit
 * ******************************************/
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract()]
    public class TIec61850ModelCDC_WYE_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_CMV_Settings phsA { get; set; }
        public TIec61850ModelCDC_CMV_Settings phsB { get; set; }
        public TIec61850ModelCDC_CMV_Settings phsC { get; set; }
        public TIec61850ModelCDC_CMV_Settings neut { get; set; }
        public TIec61850ModelCDC_CMV_Settings net { get; set; }
        public TIec61850ModelCDC_CMV_Settings res { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA phsToNeut { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Passes model to each of the six CMV_Settings children and reads it once more for the
        /// edition check.
        /// </summary>
        public TIec61850ModelCDC_WYE_Settings(Encs3mEXModel model)
        {
            phsA = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsA" };
            phsB = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsB" };
            phsC = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsC" };
            neut = new TIec61850ModelCDC_CMV_Settings(model) { Name = "neut" };
            net = new TIec61850ModelCDC_CMV_Settings(model) { Name = "net" };
            res = new TIec61850ModelCDC_CMV_Settings(model) { Name = "res" };
            angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // The node Names are "d" and "dU" rather than the property names, so lookups by Name
            // must use the short forms.
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // phsToNeut is built in every case, so the property is non-null after construction
            // even when the edition-1 layout leaves it out of Nodes.
            phsToNeut = new TIec61850ModelCDC_NodeDA() { Name = "phsToNeut", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            //phsA	        struct     CMV_Settings
            //phsB	        struct     CMV_Settings
            //phsC	        struct     CMV_Settings
            //neut	        struct     CMV_Settings
            //net	        struct     CMV_Settings
            //res	        struct     CMV_Settings
            //angRef	    ENUMERATED Фазный сигнал относительно которого производится вычисление
            //phsToNeut	    BOOLEAN
            //d	            VisString255
            //dU	        UnicodeString255
            //cdcNs	        VisString255
            //cdcName	    VisString255
            //dataNs	    VisString255

            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Edition-1 layout with 12 children; a null Standart lands here as well as an
                // explicit Edition_1.
                Nodes.Add(phsA);
                Nodes.Add(phsB);
                Nodes.Add(phsC);
                Nodes.Add(neut);
                Nodes.Add(net);
                Nodes.Add(res);
                Nodes.Add(angRef);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                //редакція 2 з phsToNeut
                Nodes.Add(phsA);
                // Edition-2 layout with 13 children, chosen for any Edition value other than
                // Edition_1. Placing phsToNeut right after angRef fixes its position in the child
                // order.
                Nodes.Add(phsB);
                Nodes.Add(phsC);
                Nodes.Add(neut);
                Nodes.Add(net);
                Nodes.Add(res);
                Nodes.Add(angRef);
                Nodes.Add(phsToNeut);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }

        }
    }
}
