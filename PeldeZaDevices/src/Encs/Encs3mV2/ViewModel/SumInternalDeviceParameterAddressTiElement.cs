/*
 * Pairs one parameter address with an operation type chosen from a list of ItemDescriptor entries.
 * The list always starts with index 0 "+x". Indexes 1 to 6 are added only when the view model's
 * feature check passes at construction. SetOperationType selects an entry by index, and Copy takes
 * the parameter and operation type from another element.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    public class SumInternalDeviceParameterAddressTiElement
    {
        Encs3mV2ViewModel _viewModel;

        public ParameterAddress Parameter { get; set; }

        /// <summary>
        /// This is re-evaluated on every read, while the contents of ListOperationType are fixed
        /// when the element is constructed.
        /// </summary>
        public bool OperationTypeIsAvailable =>
            Encs3mV2Features.Device_SumInternal_OperationTypeIsAvailable(_viewModel);

        public string OperationTypeDescription => "Тип операции";

        public string OperationTypeToolTip => OperationTypeDescription;

        public List<ItemDescriptor> ListOperationType { get; set; }


        public ItemDescriptor OperationType { get; set; }

        /// <summary>
        /// Example: SetOperationType(5) with the full list selects "/x". With only "+x" present, it
        /// falls back to the first entry. If ListOperationType is empty, OperationType becomes
        /// null.
        /// </summary>
        public void SetOperationType(int type)
        {
            OperationType = ListOperationType.Where(x => x.Index == type).FirstOrDefault() ?? ListOperationType.FirstOrDefault();
        }
        public SumInternalDeviceParameterAddressTiElement(Encs3mV2ViewModel viewModel, ParameterAddress parameter)
        {
            _viewModel = viewModel;
            Parameter = parameter;
            ListOperationType = new List<ItemDescriptor>();
            ListOperationType.Add(new ItemDescriptor(0, "+x", $"+x"));
            if (Encs3mV2Features.Device_SumInternal_OperationTypeIsAvailable(_viewModel))
            {
                ListOperationType.Add(new ItemDescriptor(1, "+x²", $"+x²"));
                ListOperationType.Add(new ItemDescriptor(2, "-x", $"-x"));
                ListOperationType.Add(new ItemDescriptor(3, "-x²", $"-x²"));
                ListOperationType.Add(new ItemDescriptor(4, "·x", $"·x"));
                ListOperationType.Add(new ItemDescriptor(5, "/x", $"/x"));
                ListOperationType.Add(new ItemDescriptor(6, "+√x", $"+√x"));
            }
            // The default is always index 0, "+x", whichever list was built.
            OperationType = ListOperationType.FirstOrDefault();
        }
        /// <summary>
        /// Copies references, so both elements share the same ParameterAddress and ItemDescriptor
        /// objects. ListOperationType is left unchanged.
        /// </summary>
        public void Copy(SumInternalDeviceParameterAddressTiElement parameter)
        {
            Parameter = parameter.Parameter;
            OperationType = parameter.OperationType;
        }
    }
}
