/*
 * Converts the view model's telemetry (Ti) coefficients and IEC 61850 common and MMS settings into
 * the device model. The coefficient path first gathers every used Ti parameter across the given
 * devices. It then decides per Ti group whether all parameters share the group's transformation
 * coefficient or need their own. Finally it fills a per-address table of indexes into the model's
 * coefficient list. VModelToModelCoeff runs init, device collection and this main pass in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {

        /// <summary>
        /// Makes two passes over the same parameter list: the first fills each group descriptor's
        /// flag and the shared Koeff list, the second reads both to write indexes. So the group
        /// pass must finish first.
        /// </summary>
        public virtual void VModelToModelCoeffMain(List<ViewModel.Device> ListDevices)
        {
            List<ViewModel.ParameterAddress> listParamTI = new List<ViewModel.ParameterAddress>();
            foreach (var device in ListDevices)
            {
                // Only parameters that are both Ti and marked in use take part. Unused ones get no
                // coefficient and no index.
                listParamTI.AddRange(device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ti).Where(p => p.IsUse).ToList());
            }
            List<ViewModel.Group> listGroupTi = _viewModel.GroupsSettings.Groups.Where(g => g.IsTi).ToList();
            foreach (var group in listGroupTi)
            {
                if (group.IsTi)
                {
                    List<ViewModel.ParameterAddress> listParamOnGroup = listParamTI.Where(p => p.Group == group).ToList();

                    // One bucket per distinct Coeff value among the group's parameters. For
                    // example, coeffs 0, 0 and 50 give two buckets, keyed 0 and 50.
                    var listCoef = listParamOnGroup.GroupBy(p => p.Coeff).ToList();
                    // Group_descriptor is indexed by the group's position in the view model's
                    // group list, so the two lists are assumed to be in the same order.
                    var indexModelGroup = _viewModel.GroupsSettings.Groups.IndexOf(group);
                    if (listCoef.Count > 0)
                    {
                        //если только один коэффициент и он равен коэффициенту трансформации, то ставим в флот фо еврибоди 0
                        if (listCoef.Count == 1 && listCoef[0].Key == group.CoefTransformation)
                        {
                            _model.Group_descriptor[indexModelGroup].float_for_everyone_param = 0;
                        }
                        else
                        {//в противном случае коэффициенты добавляем в модель если такого еще нет
                            // Example: CoefTransformation 100 and buckets 0 and 50 set the flag to
                            // 1 and append 100 and 50 to Koeff. A single bucket of 0 also lands
                            // here, unless the group coefficient is itself 0.
                            _model.Group_descriptor[indexModelGroup].float_for_everyone_param = 1;//значит группа имеет свои коэффициенты

                            foreach (var item in listCoef)
                            {
                                // A parameter coefficient of 0 means the parameter inherits the
                                // group's transformation coefficient, so that value is stored
                                // instead.
                                if (item.Key == 0)
                                {
                                    if (_model.Koeff.IndexOf(group.CoefTransformation) < 0)
                                    {
                                        _model.Koeff.Add(group.CoefTransformation);
                                    }
                                }
                                else
                                {
                                    if (_model.Koeff.IndexOf(item.Key) < 0)
                                    {
                                        _model.Koeff.Add(item.Key);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {//для группы нет параметров со своими коэффициентами
                        _model.Group_descriptor[indexModelGroup].float_for_everyone_param = 0;
                    }
                }
            }

            //записываем индексы коэффициентов
            foreach (var param in listParamTI)
            {
                // Parameters whose first RTU address is 0xffff, or whose address falls outside the
                // index table, get no entry.
                if (param.AddressesRtu[0] != 0xffff)
                {
                    if (param.AddressesRtu[0] < _model.indexKoeff_TI_parameters.Count)
                    {
                        if (param.Group != null)
                        {
                            var indexModelGroup = _viewModel.GroupsSettings.Groups.IndexOf(param.Group);
                            if (_model.Group_descriptor[indexModelGroup].float_for_everyone_param == 0)
                            {
                                //каждый параметр пользует коэффициент группы - индексы не нужны
                            }
                            else
                            {
                                if (param.Coeff == 0)
                                {
                                    var indexModelGroupKoeff = _model.Koeff.IndexOf(param.Group.CoefTransformation);
                                    // The stored value is the position in Koeff, truncated to a
                                    // byte. Continuing the example, a coeff-0 parameter at address
                                    // 3 gets the index of 100, which is 0.
                                    _model.indexKoeff_TI_parameters[param.AddressesRtu[0]] = (byte)indexModelGroupKoeff;
                                }
                                else
                                {
                                    var indexModelParamKoeff = _model.Koeff.IndexOf(param.Coeff);
                                    _model.indexKoeff_TI_parameters[param.AddressesRtu[0]] = (byte)indexModelParamKoeff;
                                }
                            }
                        }
                    }
                }
            }
        }


        public virtual void VModelToModelCoeff()
        {
            // The list of devices is fetched only after VModelToModelCoeffInit has run.
            VModelToModelCoeffInit();
            var ListDevices = VModelToModelCoeffGetListDevices();

            VModelToModelCoeffMain(ListDevices);
        }

        public virtual void VModelToModelIec61850Common()
        {
            // A fresh settings object replaces any previous one, so fields not copied here do not
            // carry over.
            _model.Iec61850.Common= new Model.TIec61850SettingsCommon();
            _model.Iec61850.Common.IedName = _viewModel.Iec61850Model.Common.IedName;
            _model.Iec61850.Common.ApName = _viewModel.Iec61850Model.Common.ApName;
            // When no mode is selected, the null passes through Convert.ToByte(object), which
            // yields 0. An index above 255 throws OverflowException.
            _model.Iec61850.Common.Mode = Convert.ToByte(_viewModel.Iec61850Model.Common.Mode?.Index);
        }

        public virtual void VModelToModelIec61850Mms()
        {
            // Builds a new MMS settings object and copies the selector and AP fields one to one.
            _model.Iec61850.Mms=new Model.TIec61850SettingsMms();
            _model.Iec61850.Mms.P_Selector = _viewModel.Iec61850Model.Mms.P_Selector;
            _model.Iec61850.Mms.S_Selector = _viewModel.Iec61850Model.Mms.S_Selector;
            _model.Iec61850.Mms.T_Selector = _viewModel.Iec61850Model.Mms.T_Selector;
            _model.Iec61850.Mms.AP_Title = _viewModel.Iec61850Model.Mms.AP_Title;
            _model.Iec61850.Mms.AE_Qualifer = _viewModel.Iec61850Model.Mms.AE_Qualifer;
        }
    }
}
