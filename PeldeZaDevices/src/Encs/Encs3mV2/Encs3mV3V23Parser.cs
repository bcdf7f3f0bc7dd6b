/*
 * Maps device configuration between the model records and the editable view model, with one region
 * for each direction. It builds on the parent parser by overriding only the steps that differ.
 * Each aggregate method (UART, channel header, group, IEC 61850 control) runs a fixed sequence of
 * per-field steps, some inherited and some added here, so a subclass can replace one field mapping
 * without rewriting the sequence. The write direction mostly mirrors the read direction. Several
 * write aggregates first replace their sub-structure, so the per-field steps fill a fresh object.
 */
using System;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V23Parser : Encs3mV3V22Parser
    {
        #region ModelToVModel

        #region Uart

        /// <summary>
        /// The model field is copied unchanged into DataBits. VModelToModelUartDataBits writes it
        /// back with a byte cast, so a round trip keeps any value that fits in a byte.
        /// </summary>
        public virtual void ModelToVModelUartDataBits(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.DataBits = uart_rom.option.Seven_bit;
        }

        /// <summary>
        /// Takes the delay straight from option.RS485_delay, mirroring VModelToModelUartRs485Delay.
        /// </summary>
        public override void ModelToVModelUartRs485Delay(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Rs485Delay = uart_rom.option.RS485_delay;
        }

        /// <summary>
        /// Runs the inherited UART steps in the same order as VModelToModelUart, then the data-bit
        /// and RS-485 delay steps. A subclass can override any single step and keep this sequence.
        /// </summary>
        public override void ModelToVModelUart(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
            ModelToVModelUartStopBits(AsyncPort, uart_rom);
            ModelToVModelUartIntersymbolTime(AsyncPort, uart_rom);
            ModelToVModelUartDataBits(AsyncPort, uart_rom);
            ModelToVModelUartRs485Delay(AsyncPort, uart_rom);
        }

        #endregion

        #region SumInternal

        /// <summary>
        /// Copies both coefficient pairs one-to-one, integer and float for A and B.
        /// VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients copies the same
        /// four fields back under a different method name, so a subclass changing one should change
        /// the other.
        /// </summary>
        public override void ModelToVModelDeviceSumInternalTiSettingCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterVM.CoefficientInt = parameterM.long_koeff;
            parameterVM.CoefficientFloat = parameterM.float_koeff;
            parameterVM.CoefficientBInt = parameterM.long_koeffB;
            parameterVM.CoefficientBFloat = parameterM.float_koeffB;
        }

        #endregion

        #region Channels

        /// <summary>
        /// Convert.ToBoolean turns any nonzero flag into true, so a stored 2 reads as enabled and
        /// is written back as 1 by VModelToModelChannelChannelSlaveMode.
        /// </summary>
        public virtual void ModelToVModelChannelSlaveMode(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.DisableOnSlaveMode = Convert.ToBoolean(head_chanel.enable.disable_chanel_on_slave);
        }

        /// <summary>
        /// Reads the whole channel header in one pass. The slave-mode step runs after the priority
        /// step, and the last two steps, GroupAlgoritm and GroupKadrType, also read from this
        /// header.
        /// </summary>
        public override void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAlgoritms(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelFar(Channel, head_chanel);
            ModelToVModelChannelModbus(Channel, head_chanel);
            ModelToVModelChannelCutTime(Channel, head_chanel);
            ModelToVModelChannelSelectAdrOutTable(Channel, head_chanel);
            ModelToVModelChannelArchiveTi(Channel, head_chanel);
            ModelToVModelChannelDisableFastIp(Channel, head_chanel);
            ModelToVModelChannelDoPriority(Channel, head_chanel);
            ModelToVModelChannelSlaveMode(Channel, head_chanel);

            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }

        #endregion

        #region Group

        /// <summary>
        /// BitConverter.GetBytes uses host byte order, and VModelToModelGroupThresholds decodes
        /// with ToUInt32 in the same order, so the raw bound survives the round trip. For example,
        /// a 32-bit bound of 258 on a little-endian host becomes {2, 1, 0, 0}.
        /// </summary>
        public virtual void ModelToVModelGroupThresholds(Group group, TGroup_descriptor group_descriptor)
        {
            group.UpperThresholdBytes = BitConverter.GetBytes(group_descriptor.upper_bound);
            group.LowerThresholdBytes = BitConverter.GetBytes(group_descriptor.lower_bound);
        }

        /// <summary>
        /// The TIT type is read here but has no write step in VModelToModelGroup, while DoublePosTs
        /// is written here and read back as part of the group type.
        /// </summary>
        public override void ModelToVModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            ModelToVModelGroupName(group, group_descriptor);
            ModelToVModelGroupType(group, group_descriptor);
            ModelToVModelGroupTitType(group, group_descriptor);
            ModelToVModelGroupSign(group, group_descriptor);
            ModelToVModelGroupCoefTransformation(group, group_descriptor);
            ModelToVModelGroupConvertToFloat(group, group_descriptor);
            ModelToVModelGroupNotMergeAlgoritm(group, group_descriptor);
            ModelToVModelGroupThresholds(group, group_descriptor);
            ModelToVModelGroupKadrTypes(group, group_descriptor);
            ModelToVModelGroupAlgoritms(group, group_descriptor);
        }

        #endregion

        #region Iec61850

        /// <summary>
        /// A stored CtlModel index with no matching entry in ListCtlModels leaves CtlModel null,
        /// which the write direction stores as 0.
        /// </summary>
        public override void ModelToVModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlVM.CtlModel = controlVM.ListCtlModels.Where(c => c.Index == controlM.CtlModel).FirstOrDefault();
            controlVM.Ld = controlM.Ld;
            controlVM.Object = controlM.Name;
            controlVM.OrCat = controlM.orCat;
            controlVM.OrIdent = controlM.orIdent;
            controlVM.CtlNum = controlM.ctlNum;

            // Fills the check flags from controlM.Check. The write direction rebuilds Check and
            // sets synchrocheck and interlock_check from the view model.
            ModelToVModelIec61850Client_ControlCheck(controlM.Check, controlVM);

            controlVM.Test = controlM.Test;
        }

        #endregion

        #endregion

        #region VModelToModel

        #region Uart

        /// <summary>
        /// DataBits is narrowed to a byte before it goes into the option field.
        /// </summary>
        public virtual void VModelToModelUartDataBits(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.Seven_bit = (byte)AsyncPort.DataBits;
        }

        public override void VModelToModelUartRs485Delay(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.RS485_delay = AsyncPort.Rs485Delay;
        }

        /// <summary>
        /// A new option object is created first because every following step writes into
        /// uart_rom.option. Fields that no step sets keep the new object's defaults instead of
        /// values from an earlier write.
        /// </summary>
        public override void VModelToModelUart(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option = new TXR16L788_config_option();
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
            VModelToModelUartStopBits(uart_rom, AsyncPort);
            VModelToModelUartIntersymbolTime(uart_rom, AsyncPort);
            VModelToModelUartDataBits(uart_rom, AsyncPort);
            VModelToModelUartRs485Delay(uart_rom, AsyncPort);
        }

        #endregion

        #region SumInternal

        public override void VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterM.long_koeff = parameterVM.CoefficientInt;
            parameterM.float_koeff = parameterVM.CoefficientFloat;
            parameterM.long_koeffB = parameterVM.CoefficientBInt;
            parameterM.float_koeffB = parameterVM.CoefficientBFloat;
        }

        #endregion

        #region Channels

        /// <summary>
        /// Convert.ToByte stores true as 1 and false as 0.
        /// </summary>
        public virtual void VModelToModelChannelChannelSlaveMode(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.disable_chanel_on_slave = Convert.ToByte(Channel.DisableOnSlaveMode);
        }

        /// <summary>
        /// Writes each header field from the channel, ending with the slave-mode flag.
        /// </summary>
        public override void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelFar(head_chanel, Channel);
            VModelToModelChannelModbus(head_chanel, Channel);
            VModelToModelChannelCutTime(head_chanel, Channel);
            VModelToModelChannelSelectAdrOutTable(head_chanel, Channel);
            VModelToModelChannelArchiveTi(head_chanel, Channel);
            VModelToModelChannelDisableFastIP(head_chanel, Channel);
            VModelToModelChannelDoPriority(head_chanel, Channel);
            VModelToModelChannelChannelSlaveMode(head_chanel, Channel);
        }

        #endregion

        #region Group

        /// <summary>
        /// ToUInt32 reads four bytes from offset 0, so each threshold array must hold at least four
        /// bytes; any extra bytes are ignored.
        /// </summary>
        public virtual void VModelToModelGroupThresholds(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.upper_bound = BitConverter.ToUInt32(group.UpperThresholdBytes, 0);
            group_descriptor.lower_bound = BitConverter.ToUInt32(group.LowerThresholdBytes, 0);
        }

        /// <summary>
        /// The thresholds are written after DoublePosTs and before the KadrTypes and Algoritms
        /// steps.
        /// </summary>
        public override void VModelToModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            VModelToModelGroupName(group, group_descriptor);
            VModelToModelGroupType(group, group_descriptor);
            VModelToModelGroupSign(group, group_descriptor);
            VModelToModelGroupCoefTransformation(group, group_descriptor);
            VModelToModelGroupConvertToFloat(group, group_descriptor);
            VModelToModelGroupNotMergeAlgoritm(group, group_descriptor);
            VModelToModelGroupDoublePosTs(group, group_descriptor);
            VModelToModelGroupThresholds(group, group_descriptor);
            VModelToModelGroupKadrTypes(group, group_descriptor);
            VModelToModelGroupAlgoritms(group, group_descriptor);
        }

        #endregion

        #region Iec61850

        /// <summary>
        /// The null-conditional with ?? 0 turns a missing control model selection into index 0
        /// instead of failing.
        /// </summary>
        public override void VModelToModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlM.CtlModel = (byte)(controlVM.CtlModel?.Index ?? 0);
            controlM.Ld = controlVM.Ld;
            controlM.Name = controlVM.Object;
            controlM.orCat = controlVM.OrCat;
            controlM.orIdent = controlVM.OrIdent;
            controlM.ctlNum = controlVM.CtlNum;
            // Check is replaced with a new object, so only the two flags set here carry values and
            // anything else in it keeps its defaults.
            controlM.Check = new TIec61850Settings_ControlCheck();
            controlM.Check.synchrocheck = controlVM.Synchrocheck;
            controlM.Check.interlock_check = controlVM.Interlockcheck;
            controlM.Test = controlVM.Test;

        }

        #endregion
        #endregion
    }
}
