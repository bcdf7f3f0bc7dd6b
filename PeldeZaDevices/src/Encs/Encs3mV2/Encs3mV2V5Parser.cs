using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Version 5 adds per-channel time cutting flags for TS/TI and TII/TI.
    /// </summary>
    public class Encs3mV2V5Parser : Encs3mV2V4Parser
    {
        #region Чтение

        /// <summary>
        /// Конвертирует канал из модели .
        /// </summary>
        /// <param name="Channel">Вью модель канала.</param>
        /// <param name="head_chanel">Модель канала.</param>
        public virtual void ModelToVModelChannelCutTime(Channel Channel, Thead_chanel head_chanel)
        {
            // The flag is stored as a number; any nonzero value reads as true.
            Channel.CutTimeFromTsTi = Convert.ToBoolean(head_chanel.enable.cut_time_from_TC_ti);
            Channel.CutTimeFromTiiTi = Convert.ToBoolean(head_chanel.enable.cut_time_from_TII_ti);
        }

        /// <summary>
        /// Конвертирует модель канала в вью модель.
        /// </summary>
        /// <param name="Channel">Вью модель канала.</param>
        /// <param name="head_chanel">Модель канала.</param>
        public override void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            // The order matches VModelToModelChannelMain in this class, and derived versions add
            // their own steps after CutTime.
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
            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }
        /// <summary>
        ///  Конвертирует начала адресов параметров устройства из модели в вью модель.
        /// </summary>
        /// <param name="device">Вью модель устройства.</param>
        /// <param name="heading_device">Модель параметра.</param>
        public override void ModelToVModelDeviceStartAdrParameters(Device device, Theading_device heading_device)
        {
            // Only TS, TS oprosa and TI start addresses are converted for this version.
            ModelToVModelDeviceStartAdrTs(device, heading_device);
            ModelToVModelDeviceStartAdrTsOprosa(device, heading_device);
            ModelToVModelDeviceStartAdrTi(device, heading_device);
        }
        #endregion

        #region Запись

        /// <summary>
        /// Конвертирует каналы из вью модели в модель.
        /// </summary>
        /// <param name="head_chanel">Модель канала.</param>
        /// <param name="Channel">Вью модель канала.</param>
        public virtual void VModelToModelChannelCutTime(Thead_chanel head_chanel, Channel Channel)
        {
            // Booleans are stored as 1 or 0 in the header bytes.
            head_chanel.enable.cut_time_from_TC_ti = Convert.ToByte(Channel.CutTimeFromTsTi);
            head_chanel.enable.cut_time_from_TII_ti = Convert.ToByte(Channel.CutTimeFromTiiTi);
        }
        /// <summary>
        /// Конвертирует каналы из вью модели в модель.
        /// </summary>
        /// <param name="head_chanel">Модель канала.</param>
        /// <param name="Channel">Вью модель канала.</param>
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
        }
       /// <summary>
       /// Конвертирует начала адресов параметров устройства из вью модели в модель.
       /// </summary>
       /// <param name="heading_device">Модель параметра.</param>
       /// <param name="device">Вью модель устройства.</param>
       /// <param name="mainDevice">Основное устройство основного устройтсва,для которого задается параметр.</param>
        public override void VModelToModelDeviceStartAdrParameters(Theading_device heading_device, Device device, Device mainDevice)
        {
            // Must cover the same three parameter types as ModelToVModelDeviceStartAdrParameters
            // so that start addresses read and write back the same way.
            VModelToModelDeviceStartAdrTs(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTsOprosa(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTi(heading_device, device, mainDevice);
        }

        #endregion
    }
}
