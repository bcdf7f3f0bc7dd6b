/*
 * Node that reports its kind as DA through a get-only override of Type, and otherwise takes
 * everything from TIec61850Mapping_Node.
 */
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContract]
    public class TIec61850ModelCDC_NodeDA : TIec61850Mapping_Node
    {
        [System.Runtime.Serialization.DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type
        {
            get { return TIec61850ModelCDC_NodeTypeEnum.DA; }
        }

        public TIec61850ModelCDC_NodeDA() : base() { }
    }
}
