/*
 * Converts IEC 61850 standard settings and Sirius device settings between the stored model and the
 * view model, overriding Encs3mV3V29Parser. Each ModelToVModel method has a VModelToModel
 * counterpart writing the same heading-device fields back, so Sirius values round-trip through
 * port.ignorVLAN, TI_start_adr and Tlong.
 */
using System;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V30Parser:Encs3mV3V29Parser
    {

        public override void ModelToVModelIec61850CommonStandart()
        {
            // If no edition matches the stored enum byte, FirstOrDefault passes null to
            // SetEdition.
            _viewModel.Iec61850Model.Common.SetEdition(_viewModel.Iec61850Model.Common.EditionsList.Where(x => x.EnumIndex == (byte)_model.Iec61850.Standart.Edition).FirstOrDefault());
            _viewModel.Iec61850Model.Common.IsCorporateProfile = Convert.ToBoolean(_model.Iec61850.Standart.IsCorporateProfile);
        }
   
        public override void ModelToVModelDeviceSirius(SiriusDevice device, Theading_device heading_device)
        {
            device.RegisterOrder = heading_device.port.ignorVLAN;
            device.SynchAddress = heading_device.TI_start_adr;
            // RegisterRpn comes from the first two bytes of Tlong in the machine's byte order,
            // e.g. 0x34,0x12 give 0x1234 on little-endian; a null Tlong gives 0.
            device.RegisterRpn = heading_device.Tlong == null ? (ushort) 0 : BitConverter.ToUInt16(heading_device.Tlong.ToArray(),0);
        }

        public override void VModelToModelIec61850Standart()
        {
            // UpdateEdition runs before Edition is read, and the standard block is replaced rather
            // than edited.
            _viewModel.Iec61850Model.Common.UpdateEdition();
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_viewModel.Iec61850Model.Common.Edition.EnumIndex;
            _model.Iec61850.Standart.IsCorporateProfile = Convert.ToByte(_viewModel.Iec61850Model.Common.IsCorporateProfile);
        }

        public override void VModelToModelDeviceSirius(Theading_device heading_device, SiriusDevice device)
        {
            heading_device.port.ignorVLAN = device.RegisterOrder;
            heading_device.TI_start_adr = device.SynchAddress;
            heading_device.Tlong = BitConverter.GetBytes(device.RegisterRpn).ToList();
            heading_device.Tlong.AddRangeMask(2);
        }
    }
}
