/*
 * Extends the V6 layout with a reserve addressing table, written after the groups and before the
 * heap. The channel enable word also gains a two-bit output table selector at bits 27 and 28.
 * DeserializeList and SerializeList fix the order of every section, and that order must stay
 * identical on both sides for the offsets to line up.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Text;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

public class Encs3mV2V7Serializer : Encs3mV2V6Serializer
{
    protected override Encs3mV2Version Version => Encs3mV2Version.V07;
    /// <summary>
    /// Each step consumes its section directly after the previous one, so inserting or reordering a
    /// step shifts every later section.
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
        UnPackHeapStructures();
    }
    /// <summary>
    /// Mirrors DeserializeList section for section; PackHeap pairs with UnPackHeapStructures.
    /// </summary>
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
        PackHeap();
    }
    public virtual void UnPackChannelEnabledisableSelectAdrOutTable(Thead_chanel head_chanel, uint enabledisable)
    {
        // Two-bit field at bits 27 and 28. For example, 0x18000000 yields 3.
        head_chanel.enable.select_adr_out_table = (enabledisable >> 27) & 0b11;
    }
    public override void UnPackChannelEnabledisableFourthByte(Thead_chanel head_chanel, uint enabledisable)
    {
        UnPackChannelEnabledisableEnableDirectTU(head_chanel,  enabledisable);
        UnPackChannelEnabledisableCutTimeFromTsTi(head_chanel,  enabledisable);
        UnPackChannelEnabledisableCutTimeFromTiiTi(head_chanel, enabledisable);
        UnPackChannelEnabledisableSelectAdrOutTable(head_chanel, enabledisable);
    }

    public void UnPackReserveParametersAdressing(short max, List<ushort> reserv_adress)
    {
        for (int i = 0; i < max; i++)
        {
            var adr = _reader.ReadUInt16();
            reserv_adress.Add(adr);
        }
    }
    public virtual void UnPackReserveParametersAdressingTu()
    {
        _model.convert_adress_table.reserv_convert_adress_TU = new Tconvert_table_TU();
        UnPackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU);
    }
    /// <summary>
    /// The table object is replaced, then read as 0x2000 TI addresses (16384 bytes), 0x1000 TC
    /// addresses (8192 bytes), 0x0400 TC_opr addresses (2048 bytes) and the TU conversion table.
    /// </summary>
    public virtual void UnPackReserveParametersAdressing()
    {
        _model.convert_adress_table = new Tconvert_adress_table();
        UnPackReserveParametersAdressing(0x2000, _model.convert_adress_table.reserv_adress_TI);
        UnPackReserveParametersAdressing(0x1000, _model.convert_adress_table.reserv_adress_TC);
        UnPackReserveParametersAdressing(0x0400, _model.convert_adress_table.reserv_adress_TC_opr);
        UnPackReserveParametersAdressingTu();
    }

    public virtual void PackChannelEnabledisableSelectAdrOutTable(Thead_chanel head_chanel, ref uint enabledisable)
    {
        // Masking to 2 bits keeps larger values out of bit 29 and above. For example, 3 adds
        // 0x18000000 and 5 becomes 1, adding 0x08000000.
        enabledisable += (uint)((head_chanel.enable.select_adr_out_table & 0b11) << 27);
    }
    
    public override uint PackChannelEnabledisableFourthByte(Thead_chanel head_chanel)
    {
        uint enabledisable = 0;
        PackChannelEnabledisableEnableDirectTU(head_chanel, ref enabledisable);
        PackChannelEnabledisableCutTimeFromTsTi(head_chanel, ref enabledisable);
        PackChannelEnabledisableCutTimeFromTiiTi(head_chanel, ref enabledisable);
        PackChannelEnabledisableSelectAdrOutTable(head_chanel, ref enabledisable);
        return enabledisable;
    }

    /// <summary>
    /// Always writes exactly `max` 2-byte slots. Missing entries are padded with 0xFF bytes, and
    /// entries beyond `max` are dropped.
    /// </summary>
    public virtual void PackReserveParametersAdressing(short max, List<ushort> reserv_adress)
    {
        for (int i = 0; i < max; i++)
        {
            if (reserv_adress.Count > i)
            {
                _bytes.AddRange(BitConverter.GetBytes(reserv_adress[i]));
            }
            else
            {
                _bytes.AddRangeMask(2, 0xFF);
            }
        }
    }
    public virtual void PackReserveParametersAdressingTu()
    {
        PackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU);
    }
    
    /// <summary>
    /// The counts here must equal those in UnPackReserveParametersAdressing, or every later section
    /// is misaligned.
    /// </summary>
    public virtual void PackReserveParametersAdressing()
    {
        PackReserveParametersAdressing(0x2000, _model.convert_adress_table.reserv_adress_TI);
        PackReserveParametersAdressing(0x1000, _model.convert_adress_table.reserv_adress_TC);
        PackReserveParametersAdressing(0x0400, _model.convert_adress_table.reserv_adress_TC_opr);
        PackReserveParametersAdressingTu();
    }
}
