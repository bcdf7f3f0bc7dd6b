/*
 * Five node kinds, LogicalDevice 0 to Iec61850DataAttribute 4, by implicit numbering.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum TypeNode { LogicalDevice, LogicalNode, FunctionalConstrain, Iec61850DataObject, Iec61850DataAttribute }

}
