/*
 * One input of a logic function: the source parameter and whether its value is inverted. Copy
 * takes both values from another input.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SumInternalDeviceInputParameter
    {
        #region Properties
        public bool IsInverse{ get; set; }
        public ParameterAddress InputParameter { get; set; }
        #endregion

        #region Methods
        public void Copy(SumInternalDeviceInputParameter parameter) 
        {
            IsInverse = parameter.IsInverse;
            InputParameter = parameter.InputParameter;
        }
        #endregion
    }
}
