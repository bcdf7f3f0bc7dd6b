/*
 * Extends the V7 layout with a coefficient section after the reserve addressing table, and adds a
 * per-parameter float flag at bit 7 of the group's first ushort. The coefficient section is a
 * fixed-size run of per-TI-parameter index bytes followed by a fixed-size run of floats. Both are
 * padded with 0xFF on write when the model holds fewer entries. DeserializeList and SerializeList
 * keep both sides in the same section order.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

public class Encs3mV2V8Serializer : Encs3mV2V7Serializer
{
    protected override Encs3mV2Version Version => Encs3mV2Version.V08;
    /// <summary>
    /// UnPackCoeff must sit between UnPackReserveParametersAdressing and UnPackHeapStructures to
    /// match where SerializeList writes it.
    /// </summary>
    public override void DeserializeList()
    {
        UnPackDeviceInfo();
        UnPackMyIp();
        UnPackGlobalEnableDisable();
        UnPackPassword();
        UnPackInfoString();
        UnPackEthernetDefine();
        UnPackRoutingTable();
        UnPackGlobal104();
        UnPackTuWaitRingModem();
        UnPackEphemeralPort();
        UnPackChannels();
        UnPackUarts();
        UnPackUdp();
        UnPackCommonAskTime();
        UnPackDevices();
        UnPackTsOprosDescripter();
        UnPackNtp();
        UnPackAvr();
        UnPackParametersTi();
        UnPackParametersTs();
        UnPackParametersTsOprosa();
        UnPackParametersTu();
        UnPackGroupTiParameters();
        UnPackGroupTsParameters();
        UnPackGroups();
        UnPackReserveParametersAdressing();
        UnPackCoeff();
        UnPackHeapStructures();
    }
    public override void SerializeList()
    {
        PackDeviceInfo();
        PackMyIp();
        PackGlobalEnableDisable();
        PackPassword();
        PackInfoString();
        PackEthernetDefine();
        PackRoutingTable();
        PackGlobal104();
        PackTuWaitRingModem();
        PackEphemeralPort();
        PackChannels();
        PackUarts();
        PackUdp();
        PackCommonAskTime();
        PackDevices();
        PackTsOprosDescripter();
        PackNtp();
        PackAvr();
        PackParametersTi();
        PackParametersTs();
        PackParametersTsOprosa();
        PackParametersTu();
        PackGroupTiParameters();
        PackGroupTsParameters();
        PackGroups();
        PackReserveParametersAdressing();
        PackCoeff();
        PackHeap();
    }
    public virtual void UnPackGroupFloatForEveryoneParam(TGroup_descriptor group, ushort groupInUse)
    {
        // Bit 7 of the first ushort. For example, 0x0080 gives 1.
        group.float_for_everyone_param = (byte)((groupInUse >> 7) & 1);
    }
        
    public override void UnPackGroupFirstUshort(TGroup_descriptor group)
    {
        var firstUshort = _reader.ReadUInt16();
        UnPackGroupType(group, firstUshort);
        UnPackGroupSign(group, firstUshort);
        UnPackGroupUseFloatToTransmit(group, firstUshort);
        UnPackGroupNotCopmressAlgoritm(group, firstUshort);
        UnPackGroupUse2BitTs(group, firstUshort);
        UnPackGroupGroupInUse(group, firstUshort);
        UnPackGroupFloatForEveryoneParam(group, firstUshort);
    }

    /// <summary>
    /// Fresh lists are built and filled with exactly `max_TI_parameters` index bytes, then exactly
    /// `koeffCount` 4-byte floats.
    /// </summary>
    public virtual void UnPackCoeff()
    {
        _model.indexKoeff_TI_parameters = new List<byte>();
        for (int i = 0; i < Encs3mV2Constants.max_TI_parameters; i += 1)
        {
            _model.indexKoeff_TI_parameters.Add(_reader.ReadByte());
        }
        _model.Koeff = new List<float>();
        for (int i = 0; i < Encs3mV2Constants.koeffCount; i++)
        {
            _model.Koeff.Add(_reader.ReadSingle());
        }
    }

    public virtual void PackGroupFloatForEveryoneParam(TGroup_descriptor group_descriptor, ref ushort value)
    {
        // A value of 1 adds 0x0080. Larger values are not masked and would carry into bit 8 and
        // above.
        value += Convert.ToUInt16(group_descriptor.float_for_everyone_param << 7);
    }
    
    public override void PackGroupFirstUshort(TGroup_descriptor group_descriptor)
    {
        ushort firstUshort = 0;
        PackGroupType(group_descriptor, ref firstUshort);
        PackGroupSign(group_descriptor, ref firstUshort);
        PackGroupUseFloatToTransmit(group_descriptor, ref firstUshort);
        PackGroupNotCopmressAlgoritm(group_descriptor, ref firstUshort);
        PackGroupUse2BitTs(group_descriptor, ref firstUshort);
        PackGroupGroupInUse(group_descriptor, ref firstUshort);
        PackGroupFloatForEveryoneParam(group_descriptor, ref firstUshort);
        _bytes.AddRange(BitConverter.GetBytes(firstUshort));
    }

    /// <summary>
    /// Both lists are read through `Count`, so they must be non-null. Short lists are padded with
    /// 0xFF bytes, 1 per missing index and 4 per missing float, and entries past the fixed counts
    /// are dropped.
    /// </summary>
    public virtual void PackCoeff()
    {
        for (int i = 0; i < Encs3mV2Constants.max_TI_parameters; i++)
        {
            if (i < _model.indexKoeff_TI_parameters.Count)
            {
                _bytes.Add(_model.indexKoeff_TI_parameters[i]);
            }
            else
            {
                _bytes.AddRangeMask(1, 0xFF);
            }
        }
        for (int i = 0; i < Encs3mV2Constants.koeffCount; i++)
        {
            if (i < _model.Koeff.Count)
            {
                _bytes.AddRange(BitConverter.GetBytes(_model.Koeff[i]));
            }
            else
            {
                _bytes.AddRangeMask(4, 0xFF);
            }
        }
    }
}
