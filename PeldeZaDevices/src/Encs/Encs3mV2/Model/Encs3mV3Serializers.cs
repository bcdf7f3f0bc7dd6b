using System;
using System.Collections.Generic;
using PeldeZa.Devices.Common;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Serializer for the Encs3mV3 images of version 16: the layout of Encs3mV2 version 16. The V3
    /// serializers take their driver (and so their image length) from Encs3mV3Driver.
    /// </summary>
    public class Encs3mV3V16Serializer : Encs3mV2V16Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V16;

        protected override int ConfigurationLength => Encs3mV3Driver.GetDriver(Version)?.ConfigurationLength ?? 0;

        /// <summary>
        /// Offset of the heap in the image; the versions that place the heap after their own
        /// sections give it.
        /// </summary>
        protected virtual int HeapOffset => 0;

        /// <summary>
        /// A fresh serializer of the same version, taken from the V3 drivers (the V2 drivers end at
        /// version 17).
        /// </summary>
        public override Encs3mV2Model Deserialize(byte[] bytes)
        {
            var deser = Encs3mV3Driver.CreateSerializer(Version);
            deser.DeserializeBytes = bytes;
            using (var reader = new ByteReader(bytes))
            {
                return deser.Deserialize(reader);
            }
        }

        public override byte[] Serialize(Encs3mV2Model model)
        {
            var ser = Encs3mV3Driver.CreateSerializer(Version);
            using (var writer = new ByteWriter())
            {
                ser.Serialize(writer, model);
                return writer.GetBuffer();
            }
        }
    }

    /// <summary>
    /// Serializer for version 17: the layout of Encs3mV3V16 in this version's image length.
    /// </summary>
    public class Encs3mV3V17Serializer : Encs3mV3V16Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V17;

        // The IEC 61850 part (string heap, common, MMS, model heap, data sets, reports, GOOSE
        // publishers), the client controls and the summation TI settings in the heap. Version 27
        // gives them their layout and overrides each hook; the lists of versions 17 to 26 (those
        // of version 16) call none of them. Their images hold the part after the heap, but its
        // layout before version 27 is not in this tree: version 27 overrides these hooks with its
        // own, adds the edition and keeps the data-set, report and GOOSE records in the IEC 61850
        // heap, and version 26's image is 9136 bytes longer than version 27's under the same
        // limits. Nor is its place: these versions read version 16's sections, while their
        // lengths grow by steps the tree doesn't lay out in full (V18 +2048, V24 +36, V25 +128).

        public virtual void UnPackIec61850()
        {
        }

        public virtual void PackIec61850()
        {
        }

        public virtual void UnPackIec61850DataSets()
        {
        }

        public virtual void PackIec61850DataSets()
        {
        }

        public virtual void UnPackIec61850Reports()
        {
        }

        public virtual void PackIec61850Reports()
        {
        }

        public virtual void UnPackIec61850GoosePublishers()
        {
        }

        public virtual void PackIec61850GoosePublishers()
        {
        }

        public virtual void UnPackIec61850ClientControl(ByteReader reader, TIec61850Settings_ClientControl control)
        {
        }

        public virtual List<byte> PackIec61850Client_Control(TIec61850Settings_ClientControl control)
        {
            return new List<byte>();
        }

        public virtual void UnPackIec61850ModelHeapLnNodeParameters(int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
        }

        public virtual void PackIec61850ModelHeapLnNodeAllParameters(TIec61850ModelCDC_NodeLN ln)
        {
        }

        public virtual void PackIec61850ModelHeapLnNodeGGIO_Parameters(TIec61850ModelLN_GGIO_Settings ln)
        {
        }

        public virtual void PackIec61850ModelHeapNode(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
        }

        public virtual void PackIec61850ModelHeapNodeValue(TIec61850ModelCDC_NodeDA node)
        {
        }

        public virtual void PackIec61850ModelHeapNode_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings node)
        {
        }

        public virtual void PackIec61850ModelHeapNode_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings node)
        {
        }

        public virtual void PackIec61850ModelHeapNode_CSWI_Pos(TIec61850ModelCDC_DPC_Settings node)
        {
        }

        public virtual void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, ushort heapAddress)
        {
        }

        public virtual List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
        {
            return new List<byte>();
        }
    }

    /// <summary>
    /// Serializer for version 18: the layout of Encs3mV3V17 in this version's image length.
    /// </summary>
    public class Encs3mV3V18Serializer : Encs3mV3V17Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V18;
    }

    /// <summary>
    /// Serializer for version 19: the layout of Encs3mV3V18 in this version's image length.
    /// </summary>
    public class Encs3mV3V19Serializer : Encs3mV3V18Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V19;
    }

    /// <summary>
    /// Serializer for version 20: the layout of Encs3mV3V19 in this version's image length.
    /// </summary>
    public class Encs3mV3V20Serializer : Encs3mV3V19Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V20;
    }

    /// <summary>
    /// Serializer for version 21: the layout of Encs3mV3V20 in this version's image length.
    /// </summary>
    public class Encs3mV3V21Serializer : Encs3mV3V20Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V21;
    }

    /// <summary>
    /// Serializer for version 22: the layout of Encs3mV3V21 in this version's image length.
    /// </summary>
    public class Encs3mV3V22Serializer : Encs3mV3V21Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V22;
    }

    /// <summary>
    /// Serializer for version 23: the layout of Encs3mV3V22 in this version's image length.
    /// </summary>
    public class Encs3mV3V23Serializer : Encs3mV3V22Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V23;
    }

    /// <summary>
    /// Serializer for version 24: the layout of Encs3mV3V23 in this version's image length.
    /// </summary>
    public class Encs3mV3V24Serializer : Encs3mV3V23Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V24;
    }

    /// <summary>
    /// Serializer for version 25: the layout of Encs3mV3V24 in this version's image length.
    /// </summary>
    public class Encs3mV3V25Serializer : Encs3mV3V24Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V25;
    }

    /// <summary>
    /// Serializer for version 26: the layout of Encs3mV3V25 in this version's image length.
    /// </summary>
    public class Encs3mV3V26Serializer : Encs3mV3V25Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V26;
    }

    /// <summary>
    /// Serializer for version 28: the layout of Encs3mV3V27 in this version's image length.
    /// </summary>
    public class Encs3mV3V28Serializer : Encs3mV3V27Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V28;
    }
}
