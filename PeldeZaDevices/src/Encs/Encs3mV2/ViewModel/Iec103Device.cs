using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// IEC 60870-5-103 polled device: its TS and TI come in ASDUs (ListAsduTs, ListAsduTi).
    /// </summary>
    public class Iec103Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Iec103Ied; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.IEC103; }
        }

        public Iec103Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            ListAsduTs = new ObservableCollection<Iec103AsduTs>();
            ListAsduTi = new ObservableCollection<Iec103AsduTi>();
        }

        public ObservableCollection<Iec103AsduTs> ListAsduTs { get; set; }

        public ObservableCollection<Iec103AsduTi> ListAsduTi { get; set; }

        public override bool IsTcpAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// The device's parameters are those of its ASDUs: the state signal, then the TS of every
        /// TS ASDU and the TI of every TI ASDU, in ASDU order.
        /// </summary>
        public override void UpdateParameters()
        {
            var state = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).ToList();
            var others = Parameters.Where(p => p.ParameterType != ParameterTypeEnum.TsOprosa
                && p.ParameterType != ParameterTypeEnum.Ts && p.ParameterType != ParameterTypeEnum.Ti).ToList();
            var parameters = new ObservableCollection<ParameterAddress>(state);
            foreach (var asdu in ListAsduTs)
            {
                foreach (var ts in asdu.ListTs)
                {
                    parameters.Add(ts);
                }
            }
            foreach (var asdu in ListAsduTi)
            {
                foreach (var ti in asdu.ListTi)
                {
                    parameters.Add(ti);
                }
            }
            foreach (var parameter in others)
            {
                parameters.Add(parameter);
            }
            Parameters = parameters;
            SetNumTsWithoutUpdate((ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Ts));
            SetNumTiWithoutUpdate((ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Ti));
            NotifyUpdateParameters();
        }
    }
}
