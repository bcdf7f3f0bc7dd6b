/*
 * Model of a signal (TS) ASDU holding a list of TS parameters for its owning Iec103Device. It
 * starts with one entry and accepts only ASDU identifiers 1 and 2. UpdateNumTs pushes the total TS
 * count across all the device's TS ASDUs to the device.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Iec103AsduTs : Iec103Asdu
    {
        private Iec103Device _device;
        private Encs3mV2ViewModel _viewModel;

        /// <summary>
        /// Имя
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Список ТС
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Iec103ParameterAddress> ListTs { get; set; }

        public Iec103AsduTs(Iec103Device device, Encs3mV2ViewModel viewModel)
        {
            _device = device;
            _viewModel = viewModel;
            // Any other stored identifier reads back as 1.
            ListAsduId = new List<byte>() { 0x01, 0x02 };
            ListTs = new System.Collections.ObjectModel.ObservableCollection<Iec103ParameterAddress>();
            Iec103ParameterAddress p = new Iec103ParameterAddress(null, ParameterTypeEnum.Ts, this, _device, _viewModel);
            _device.ParameterInit(p);
            // The constructor does not call UpdateNumTs, so the device's total changes only when
            // that method runs.
            ListTs.Add(p);
        }

        /// <summary>
        /// Обновляет количество ТС в параметрах устройства
        /// </summary>
        public void UpdateNumTs()
        {
            // Sums the list sizes of every TS ASDU in the device, so lists of 3 and 4 entries give
            // 7. The sum is a byte and wraps past 255.
            byte numTs = 0;
            foreach (var it in _device.ListAsduTs)
            {
                numTs += (byte)it.ListTs.Count;
            }
            _device.UpdateDynamicParameters(numTs, ParameterTypeEnum.Ts);
        }
    }
}
