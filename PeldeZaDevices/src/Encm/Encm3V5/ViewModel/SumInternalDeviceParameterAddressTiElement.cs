/*
 * Holds one summed parameter together with the arithmetic operation applied to it. The operations
 * offered are fixed when the element is built. If Encm3V5Features reports the operation type as
 * available for the view model, all seven choices are listed; otherwise only "+x" is.
 * OperationType always starts at the first entry, "+x".
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    using PeldeZa.Properties;
    using System.Collections.Generic;
    using System.Linq;

    public class SumInternalDeviceParameterAddressTiElement
    {
        private Encm3V5ViewModel _viewModel;

        public ParameterAddress Parameter { get; set; }

        public bool OperationTypeIsAvailable => Encm3V5Features.Device_SumInternal_OperationTypeIsAvailable(_viewModel);

        public string OperationTypeDescription => "Тип операции";

        public string OperationTypeToolTip => OperationTypeDescription;

        public List<ItemDescriptor> ListOperationType { get; set; }

        public ItemDescriptor OperationType { get; set; }

        /// <summary>
        /// Picks the entry whose Index matches. An unknown index, such as 4 when only "+x" is
        /// listed, falls back to the first entry. The list always holds index 0, so the result is
        /// never null.
        /// </summary>
        public void SetOperationType(int type)
        {
            this.OperationType = ListOperationType.Where(x => x.Index == type).FirstOrDefault() ?? ListOperationType.FirstOrDefault();
        }


        public SumInternalDeviceParameterAddressTiElement(Encm3V5ViewModel viewModel, ParameterAddress parameter)
        {
            _viewModel = viewModel;
            this.Parameter = parameter;

            ListOperationType = new List<ItemDescriptor>();
            ListOperationType.Add(new ItemDescriptor(0, "+x", "+x"));
            if (Encm3V5Features.Device_SumInternal_OperationTypeIsAvailable(_viewModel))
            {
                ListOperationType.Add(new ItemDescriptor(1, "+x²", "+x²"));
                ListOperationType.Add(new ItemDescriptor(2, "-x", "-x"));
                ListOperationType.Add(new ItemDescriptor(3, "-x²", "-x²"));
                ListOperationType.Add(new ItemDescriptor(4, "·x", "·x"));
                ListOperationType.Add(new ItemDescriptor(5, "/x", "/x"));
                ListOperationType.Add(new ItemDescriptor(6, "+√x", "+√x"));
            }

            this.OperationType = ListOperationType.FirstOrDefault();
        }

        /// <summary>
        /// Copies only the Parameter and OperationType references. The copied OperationType object
        /// comes from the source element's list, not from this element's own list.
        /// </summary>
        public void Copy(SumInternalDeviceParameterAddressTiElement parameter)
        {
            this.Parameter = parameter.Parameter;
            this.OperationType = parameter.OperationType;
        }
    }
}
