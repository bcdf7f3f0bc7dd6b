/*
 * Splits parameter-count validation in two: the main addressing table is checked against the
 * caller's maximum, and each additional table against UInt16.MaxValue.
 */
using System;
using System.Collections.Generic;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V7Checker : Encs3mV2V6Checker
    {
        /// <summary>
        /// Walks the address tables from index 1, skipping index 0; with one table or none, the
        /// loop never runs and the result is true. The count test uses the whole list, so it gives
        /// the same answer for every index. Each pass asks
        /// CheckViewModelDevicesParametersGetListUncorrectParameters for out-of-range parameters
        /// and reports the first one with its first RTU address.
        /// </summary>
        public virtual bool CheckViewModelDevicesParametersAnyAdditionalTableAddress(
            List<ParameterAddress> ListParameters, int max, string error)
        {
            for (int index = 1; index < Encs3mV2Features.GetListAddressTable(_viewModel).Count; index++)
            {
                List<ParameterAddress> listUncorrectParameters = CheckViewModelDevicesParametersGetListUncorrectParameters(ListParameters, max, index);
                if (ListParameters.Count > max)
                {
                    CheckResult = $"{Localization.AddressingTable} {index}: {error} - {ListParameters.Count} ({Localization.mustNotExceed} {max})";
                    return false;
                }
                if (listUncorrectParameters.Count > 0)
                {
                    CheckResult = GetErrorMessage($"{listUncorrectParameters[0].ParentDevice.Name} {listUncorrectParameters[0].AddressName}", error,
                        listUncorrectParameters[0].AddressesRtu[0].ToString(),
                        $"{Localization.MustBeLess} {max}");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The main table takes the caller's limit, while additional tables are capped at 65535 no
        /// matter what max is passed.
        /// </summary>
        public override bool CheckViewModelDevicesParametersAny(
            List<ParameterAddress> ListParameters, int max, string error)
        {
            if (!CheckViewModelDevicesParametersAnyMainTableAddress(ListParameters, max, error))
                return false;
            if (!CheckViewModelDevicesParametersAnyAdditionalTableAddress(ListParameters, UInt16.MaxValue, error))
                return false;
            return true;
        }
    }
}
