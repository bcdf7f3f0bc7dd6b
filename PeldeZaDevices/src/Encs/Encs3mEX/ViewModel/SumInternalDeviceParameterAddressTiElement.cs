/*
 * Pairs one Ti parameter with an arithmetic operation for an internal sum device. The constructor
 * builds the list of allowed operations: "+x" is always present, and six more (indices 1 to 6) are
 * added only when the view model's feature check passes. SetOperationType chooses an entry by
 * index and falls back to the first entry. Copy takes both the parameter and the selected
 * operation from another element.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class SumInternalDeviceParameterAddressTiElement
    {
        /// <summary>
        /// The view model is kept so that OperationTypeIsAvailable can repeat the feature check on
        /// every read.
        /// </summary>
        Encs3mEXViewModel _viewModel;

        public ParameterAddress Parameter { get; set; }

        /// <summary>
        /// This is evaluated on each access, while ListOperationType is built only once in the
        /// constructor, so the two can disagree if the feature result changes later.
        /// </summary>
        public bool OperationTypeIsAvailable => Encs3mEXFeatures.Device_SumInternal_OperationTypeIsAvailable(_viewModel);

        public string OperationTypeDescription => "Тип операции";

        public string OperationTypeToolTip => OperationTypeDescription;

        public List<ItemDescriptor> ListOperationType { get; set; }
        public ItemDescriptor OperationType { get; set; }

        public void SetOperationType(int type)
        {
            // The entry whose Index equals type is chosen; if none matches, the first entry ("+x",
            // index 0) is used. For example, type 9 gives "+x", and type 3 also gives "+x" when
            // only the base operation was added.
            OperationType = ListOperationType.Where(x => x.Index == type).FirstOrDefault() ?? ListOperationType.FirstOrDefault();
        }

        public SumInternalDeviceParameterAddressTiElement(Encs3mEXViewModel viewModel, ParameterAddress parameter)
        {
            this._viewModel = viewModel;
            Parameter = parameter;

            ListOperationType = new List<ItemDescriptor>();
            // Index 0 is added unconditionally, so the list is never empty and FirstOrDefault
            // never returns null here.
            ListOperationType.Add(new ItemDescriptor(0, "+x", "+x"));
            if (Encs3mEXFeatures.Device_SumInternal_OperationTypeIsAvailable(_viewModel))
            {
                ListOperationType.Add(new ItemDescriptor(1, "+x²", "+x²"));
                ListOperationType.Add(new ItemDescriptor(2, "-x", "-x"));
                ListOperationType.Add(new ItemDescriptor(3, "-x²", "-x²"));
                ListOperationType.Add(new ItemDescriptor(4, "·x", "·x"));
                ListOperationType.Add(new ItemDescriptor(5, "/x", "/x"));
                ListOperationType.Add(new ItemDescriptor(6, "+√x", "+√x"));
            }
            // New elements start with "+x" selected.
            OperationType = ListOperationType.FirstOrDefault();
        }

        public void Copy(SumInternalDeviceParameterAddressTiElement parameter)
        {
            this.Parameter = parameter.Parameter;
            // Both values are assigned by reference. The descriptor comes from the source
            // element's list, not from this element's ListOperationType.
            this.OperationType = parameter.OperationType;
        }
    }
}
