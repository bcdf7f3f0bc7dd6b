/*
 * Builds a data object from six TIec61850ModelCDC_CMV_Settings children (phsA, phsB, phsC, neut,
 * net, res), an ENUMERATED angRef and the text leaves, then appends them to the inherited Nodes
 * list. When Standart is null or its edition is a2003_version1, the list has 12 entries. For any
 * other edition, a BOOLEAN phsToNeut is inserted after angRef, giving 13. Every property is
 * assigned on both paths; only Nodes differs.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelCDC_WYE_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Unlike the ACD and ACT settings, phsA, phsB, phsC and neut here are CMV settings objects
        /// built with the model, not BOOLEAN leaves.
        /// </summary>
        public TIec61850ModelCDC_CMV_Settings phsA { get; set; }
        public TIec61850ModelCDC_CMV_Settings phsB { get; set; }
        public TIec61850ModelCDC_CMV_Settings phsC { get; set; }
        public TIec61850ModelCDC_CMV_Settings neut { get; set; }
        public TIec61850ModelCDC_CMV_Settings net { get; set; }
        public TIec61850ModelCDC_CMV_Settings res { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA phsToNeut { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_WYE_Settings(Encs3mV2Model model) : base()
        {
            phsA = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsA" };
            phsB = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsB" };
            phsC = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsC" };
            neut = new TIec61850ModelCDC_CMV_Settings(model) { Name = "neut" };
            net = new TIec61850ModelCDC_CMV_Settings(model) { Name = "net" };
            res = new TIec61850ModelCDC_CMV_Settings(model) { Name = "res" };
            angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // phsToNeut is created last and on every path, but only the else branch below adds it
            // to Nodes.
            phsToNeut = new TIec61850ModelCDC_NodeDA() { Name = "phsToNeut", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            // This is the same null-or-a2003_version1 test as in the ACT settings, so a model
            // without Standart gets the 12-entry layout. Example: with edition a2003_version1,
            // angRef is followed directly by d.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TIec61850ModelSupported_IEC_61850_Edition_Enum.a2003_version1)
            {
                Nodes.Add(phsA);
                Nodes.Add(phsB);
                Nodes.Add(phsC);
                Nodes.Add(neut);
                Nodes.Add(net);
                Nodes.Add(res);
                Nodes.Add(angRef);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                Nodes.Add(phsA);
                Nodes.Add(phsB);
                Nodes.Add(phsC);
                Nodes.Add(neut);
                Nodes.Add(net);
                Nodes.Add(res);
                Nodes.Add(angRef);
                // phsToNeut sits between angRef and d, so each trailing text leaf sits one
                // position later than in the other branch.
                Nodes.Add(phsToNeut);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
