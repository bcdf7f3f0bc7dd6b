/*
 * Converts the editing view model into the device configuration model held in _model. It fills in
 * group descriptors with their algorithm masks, automatic-transfer telecommand and telecontrol
 * records, the transformation coefficient tables and the IEC 61850 settings. VModelToModelGroups
 * builds one descriptor per group except the last, passing each field to a per-field method.
 * VModelToModelCoeff must run after it, because it writes into those descriptors by the group's
 * position in the view-model list. Fixed-size outputs (two adaptive and two periodic algorithms,
 * sixteen-entry masks, 8192 coefficient slots) are padded with 0 or 255.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Enmu.ViewModel;

namespace PeldeZa.Devices.Enmu {
    public partial class EnmuV01Parser : EnmuParser {
        /// <summary>
        /// Fills the adaptive algorithm record for slot index from the settings at that position.
        /// The enable flags become bytes 0 or 1, and per-kind methods then fill the delta and bound
        /// fields.
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritm(Group group, Int32 index, Model.Tadaptive_algoritm adaptive_algoritm)
        {
            GroupAlgoritmAdaptiveSettings adaptive = group.AdaptiveAlgoritmSettings[index];
            adaptive_algoritm.absolut_adaptiv_algoritm = Convert.ToByte(adaptive.EnableAbsolutAlgoritm);
            adaptive_algoritm.relative_adaptiv_algoritm = Convert.ToByte(adaptive.EnableRelativeAlgoritm);
            adaptive_algoritm.limit_adaptiv_algoritm = Convert.ToByte(adaptive.EnableLimitAlgoritm);
            this.VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(group, adaptive, adaptive_algoritm);
            this.VModelToModelGroupAdaptiveAlgoritmDeltaRelative(group, adaptive, adaptive_algoritm);
            this.VModelToModelGroupAdaptiveAlgoritmUpperBound(group, adaptive, adaptive_algoritm);
            this.VModelToModelGroupAdaptiveAlgoritmLowerBound(group, adaptive, adaptive_algoritm);
            // The mask always has 16 entries. Entry i is 1 when the i-th member of
            // AdaptiveAlgoritmSet has an Index equal to index + 1, because set indices count from
            // 1 and slots from 0. For slot 0 with set indices [1, 2, 1], the mask is 1, 0, 1
            // followed by thirteen zeros. Members beyond the sixteenth are ignored.
            adaptive_algoritm.Mask = new List<Byte>();
            for (Int32 maskIndex = 0; maskIndex < 16; maskIndex++) {
                if (maskIndex < group.AdaptiveAlgoritmSet.Count)
                    adaptive_algoritm.Mask.Add(Convert.ToByte(group.AdaptiveAlgoritmSet[maskIndex].Index == index + 1));
                else
                    adaptive_algoritm.Mask.Add(0);
            }
        }

        /// <summary>
        /// Always produces exactly two records. A slot with no matching settings stays a
        /// default-constructed record, and its Mask is not assigned here.
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmsSettings(Group group, Model.TGroup_descriptor group_descriptor)
        {
            group_descriptor.adaptive_algoritm = new List<Model.Tadaptive_algoritm>();
            for (Int32 index = 0; index < 2; index++) {
                Model.Tadaptive_algoritm algoritm = new Model.Tadaptive_algoritm();
                if (index < group.AdaptiveAlgoritmSettings.Count)
                    this.VModelToModelGroupAdaptiveAlgoritm(group, index, algoritm);
                group_descriptor.adaptive_algoritm.Add(algoritm);
            }
        }

        /// <summary>
        /// Builds two periodic records the same way as the adaptive ones: the entries of
        /// PeriodicAlgoritmSet whose Index equals the slot number plus one are flagged 1. A slot
        /// without settings keeps default fields, including an unassigned Mask.
        /// </summary>
        public virtual void VModelToModelGroupPeriodicAlgoritmSettings(Group group, Model.TGroup_descriptor group_descriptor)
        {
            group_descriptor.periodic_algoritm = new List<Model.Tperiodic_algoritm>();
            for (Int32 algoritmIndex = 0; algoritmIndex < 2; algoritmIndex++) {
                Model.Tperiodic_algoritm periodicAlgoritm = new Model.Tperiodic_algoritm();
                if (algoritmIndex < group.PeriodicAlgoritmSettings.Count) {
                    GroupAlgoritmPeriodicSettings periodic = group.PeriodicAlgoritmSettings[algoritmIndex];
                    periodicAlgoritm.time_transmit = periodic.TimeTransmit;
                    periodicAlgoritm.Mask = new List<Byte>();
                    for (Int32 maskIndex = 0; maskIndex < 16; maskIndex++) {
                        if (maskIndex < group.PeriodicAlgoritmSet.Count)
                            periodicAlgoritm.Mask.Add(Convert.ToByte(group.PeriodicAlgoritmSet[maskIndex].Index == algoritmIndex + 1));
                        else
                            periodicAlgoritm.Mask.Add(0);
                    }
                }
                group_descriptor.periodic_algoritm.Add(periodicAlgoritm);
            }
        }

        /// <summary>
        /// Unlike the adaptive and periodic masks, this one stores each set member's Index value
        /// itself rather than a 0/1 flag. For indices [2, 1] the mask is 2, 1 followed by fourteen
        /// zeros.
        /// </summary>
        public virtual void VModelToModelGroupAlgoritmBackgroundSettings(Group group, Model.TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask_background = new List<Byte>();
            for (Int32 index = 0; index < 16; index++) {
                if (index < group.BackgroundAlgoritmSet.Count)
                    group_descriptor.mask_background.Add(group.BackgroundAlgoritmSet[index].Index);
                else
                    group_descriptor.mask_background.Add(0);
            }
        }

        /// <summary>
        /// Same layout as the background mask, taken from Command100AlgoritmSet.
        /// </summary>
        public virtual void VModelToModelGroupAlgoritmCommand100Settings(Group group, Model.TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask100 = new List<Byte>();
            for (Int32 index = 0; index < 16; index++) {
                if (index < group.Command100AlgoritmSet.Count)
                    group_descriptor.mask100.Add(group.Command100AlgoritmSet[index].Index);
                else
                    group_descriptor.mask100.Add(0);
            }
        }

        /// <summary>
        /// Same layout as the background mask, taken from Command101AlgoritmSet.
        /// </summary>
        public virtual void VModelToModelGroupAlgoritmCommand101Settings(Group group, Model.TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask101 = new List<Byte>();
            for (Int32 index = 0; index < 16; index++) {
                if (index < group.Command101AlgoritmSet.Count)
                    group_descriptor.mask101.Add(group.Command101AlgoritmSet[index].Index);
                else
                    group_descriptor.mask101.Add(0);
            }
        }

        /// <summary>
        /// Each step replaces its own lists on the descriptor, so running it again rebuilds them
        /// rather than appending.
        /// </summary>
        public virtual void VModelToModelGroupAlgoritms(Group group, Model.TGroup_descriptor group_descriptor)
        {
            this.VModelToModelGroupAdaptiveAlgoritmsSettings(group, group_descriptor);
            this.VModelToModelGroupPeriodicAlgoritmSettings(group, group_descriptor);
            this.VModelToModelGroupAlgoritmBackgroundSettings(group, group_descriptor);
            this.VModelToModelGroupAlgoritmCommand100Settings(group, group_descriptor);
            this.VModelToModelGroupAlgoritmCommand101Settings(group, group_descriptor);
        }

        /// <summary>
        /// Fills one descriptor from one group through overridable per-field steps, with the
        /// algorithm lists last.
        /// </summary>
        public virtual void VModelToModelGroup(Group group, Model.TGroup_descriptor group_descriptor)
        {
            this.VModelToModelGroupName(group, group_descriptor);
            this.VModelToModelGroupType(group, group_descriptor);
            this.VModelToModelGroupSign(group, group_descriptor);
            this.VModelToModelGroupCoefTransformation(group, group_descriptor);
            this.VModelToModelGroupConvertToFloat(group, group_descriptor);
            this.VModelToModelGroupNotMergeAlgoritm(group, group_descriptor);
            this.VModelToModelGroupDoublePosTs(group, group_descriptor);
            this.VModelToModelGroupKadrTypes(group, group_descriptor);
            this.VModelToModelGroupAlgoritms(group, group_descriptor);
        }

        public virtual void VModelToModelGroups()
        {
            // Replaces any earlier descriptor list. Descriptor i corresponds to Groups[i], which
            // VModelToModelCoeffMain relies on when it indexes descriptors by group position.
            this._model.Group_descriptor = new List<Model.TGroup_descriptor>();
            // Take(Count - 1) leaves out the last group. If Groups is empty, Take receives -1 and
            // yields nothing.
            foreach (Group group in (_viewModel.GroupsSettings.Groups.Take(_viewModel.GroupsSettings.Groups.Count - 1)).ToList()) {
                Model.TGroup_descriptor group_descriptor = new Model.TGroup_descriptor();
                this.VModelToModelGroup(group, group_descriptor);
                this._model.Group_descriptor.Add(group_descriptor);
            }
        }

        /// <summary>
        /// Converts a view-model telecommand reference into device numbering. A missing device or
        /// TS reference gives 0, and a negative DeviceIndex is clamped to 0.
        /// </summary>
        public virtual void VModelToModelAvrTs(Model.AvrTelecommandConfig TC_avr, TsAvr tsAvr)
        {
            if (tsAvr.DeviceRef == null)
                TC_avr.lokal_adr_device = 0;
            else
                TC_avr.lokal_adr_device = (Byte)(tsAvr.DeviceRef.DeviceIndex < 0 ? 0 : tsAvr.DeviceRef.DeviceIndex);
            if (tsAvr.Ts == null)
                TC_avr.lokal_TC_of_device = 0;
            else {
                // The TC number is the position among only the Ts-type parameters of the parent
                // device, not among all of its parameters. A parameter not found there gives 0.
                List<ParameterAddress> list = tsAvr.Ts.ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                TC_avr.lokal_TC_of_device = (Byte)(list.IndexOf(tsAvr.Ts) < 0 ? 0 : list.IndexOf(tsAvr.Ts));
            }
            // Each logic option becomes a byte, 0 or 1.
            TC_avr.XorMask = Convert.ToByte(tsAvr.LogicXor);
            TC_avr.AndMask = Convert.ToByte(tsAvr.LogicAnd);
            TC_avr.OrMask = Convert.ToByte(tsAvr.LogicOr);
            TC_avr.UseMask = Convert.ToByte(tsAvr.LogicUse);
        }

        public virtual void VModelToModelAvrTu(Model.AvrTelecontrolOutput TU_avr, TuAvr tuAvr)
        {
            // The output address is the first RTU address of the Tu parameter when it is found in
            // its parent's parameter list, and 0 otherwise.
            if (tuAvr.DeviceRef != null && tuAvr.Tu != null)
                TU_avr.TU_out_adr = (UInt16)(tuAvr.Tu.ParentDevice.Parameters.IndexOf(tuAvr.Tu) < 0 ? 0 : tuAvr.Tu.AddressesRtu[0]);
            else
                TU_avr.TU_out_adr = 0;
            // The command code is the position of Type in TypeList, or 0 when Type is not in the
            // list.
            TU_avr.command = (Byte)(tuAvr.TypeList.IndexOf(tuAvr.Type) < 0 ? 0 : tuAvr.TypeList.IndexOf(tuAvr.Type));
            Int32 index = tuAvr.StateList.IndexOf(tuAvr.State);
            // With a non-zero command, a state at position 0 or not found gives 1 and any other
            // state gives 2. With command 0, the state's position is used as is, and a missing
            // state gives 0. For example, command 1 with state position 3 gives 2, while command 0
            // with state position 3 gives 3.
            TU_avr.DscFlag = TU_avr.command != 0 ? (Byte)(index < 0 ? 1 : (index == 0 ? 1 : 2)) : (Byte)(index < 0 ? 0 : index);
            // The time option is stored as its position in TimeList, or 0 when it is not in the
            // list.
            TU_avr.QuFlag = (Byte)(tuAvr.TimeList.IndexOf(tuAvr.Time) < 0 ? 0 : tuAvr.TimeList.IndexOf(tuAvr.Time));
            TU_avr.timeout = tuAvr.Timeout;
        }

        /// <summary>
        /// Empties the coefficient list and fills all 8192 address slots with 255. A slot keeps 255
        /// unless VModelToModelCoeffMain assigns it a coefficient position.
        /// </summary>
        public virtual void VModelToModelCoeffInit()
        {
            this._model.Koeff = new List<Single>();
            this._model.indexKoeff_TI_parameters = new List<Byte>();
            for (Int32 index = 0; index < 8192; index++)
                this._model.indexKoeff_TI_parameters.Add(255);
        }

        public virtual List<Device> VModelToModelCoeffGetListDevices()
        {
            return _viewModel.Devices.ListDevices.ToList();
        }

        /// <summary>
        /// The first pass decides, for each Ti group, whether the group's single coefficient is
        /// enough. The flag is 0 when the group has no used Ti parameters, or when all of them
        /// share one coefficient equal to CoefTransformation. Otherwise the flag is 1 and each
        /// distinct coefficient is added once to Koeff, with a coefficient of 0 standing for the
        /// group's own. For example, group coefficient 2.5 with parameter coefficients {0, 1.5}
        /// sets the flag to 1 and adds 2.5 and 1.5. If every parameter has coefficient 0, the flag
        /// is also 1 and only 2.5 is added.
        /// </summary>
        public virtual void VModelToModelCoeffMain(List<Device> ListDevices)
        {
            List<ParameterAddress> tiParameters = new List<ParameterAddress>();
            foreach (Device listDevice in ListDevices)
                tiParameters.AddRange(listDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse).ToList());
            List<Group> tiGroups = _viewModel.GroupsSettings.Groups.Where(g => g.IsTi).ToList();
            foreach (Group group in tiGroups) {
                if (group.IsTi) {
                    List<ParameterAddress> groupParameters = tiParameters.Where(p => p.Group == group).ToList();
                    List<IGrouping<Single, ParameterAddress>> coeffGroups = groupParameters.GroupBy(p => p.Coeff).ToList();
                    // This is the group's position in the full Groups list, which matches the
                    // descriptor order built by VModelToModelGroups.
                    Int32 groupIndex = this._viewModel.GroupsSettings.Groups.IndexOf(group);
                    if (coeffGroups.Count > 0) {
                        if (coeffGroups.Count == 1 && coeffGroups[0].Key == group.CoefTransformation) {
                            this._model.Group_descriptor[groupIndex].float_for_everyone_param = 0;
                        }
                        else {
                            this._model.Group_descriptor[groupIndex].float_for_everyone_param = 1;
                            foreach (IGrouping<Single, ParameterAddress> coeffGroup in coeffGroups) {
                                if (coeffGroup.Key == 0f) {
                                    if (this._model.Koeff.IndexOf(group.CoefTransformation) < 0)
                                        this._model.Koeff.Add(group.CoefTransformation);
                                }
                                else if (this._model.Koeff.IndexOf(coeffGroup.Key) < 0)
                                    this._model.Koeff.Add(coeffGroup.Key);
                            }
                        }
                    }
                    else
                        this._model.Group_descriptor[groupIndex].float_for_everyone_param = 0;
                }
            }
            // The second pass handles each used Ti parameter that has a group and whose first RTU
            // address is neither UInt16.MaxValue nor 8192 or above. When its group's flag is
            // non-zero, the slot at that address receives the position in Koeff of the parameter's
            // coefficient, or of the group coefficient when the parameter's is 0. With Koeff [2.5,
            // 1.5], a parameter at address 10 with coefficient 1.5 sets slot 10 to 1.
            foreach (ParameterAddress parameterAddress in tiParameters) {
                if (parameterAddress.AddressesRtu[0] != UInt16.MaxValue && parameterAddress.AddressesRtu[0] < this._model.indexKoeff_TI_parameters.Count && parameterAddress.Group != null) {
                    Int32 groupIndex = this._viewModel.GroupsSettings.Groups.IndexOf(parameterAddress.Group);
                    if (this._model.Group_descriptor[groupIndex].float_for_everyone_param != 0) {
                        if (parameterAddress.Coeff == 0f) {
                            Int32 koeffIndex = this._model.Koeff.IndexOf(parameterAddress.Group.CoefTransformation);
                            this._model.indexKoeff_TI_parameters[parameterAddress.AddressesRtu[0]] = (Byte) koeffIndex;
                        }
                        else {
                            Int32 koeffIndex = this._model.Koeff.IndexOf(parameterAddress.Coeff);
                            this._model.indexKoeff_TI_parameters[parameterAddress.AddressesRtu[0]] = (Byte) koeffIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Init must come first, because Main writes into the 8192 slots and searches Koeff.
        /// </summary>
        public virtual void VModelToModelCoeff()
        {
            this.VModelToModelCoeffInit();
            List<Device> ListDevices = this.VModelToModelCoeffGetListDevices();
            this.VModelToModelCoeffMain(ListDevices);
        }

        public virtual void VModelToModelIec61850Common()
        {
            this._model.Iec61850.Common = new Model.TIec61850SettingsCommon();
            this._model.Iec61850.Common.IedName = _viewModel.Iec61850Model.Common.IedName;
            this._model.Iec61850.Common.ApName = _viewModel.Iec61850Model.Common.ApName;
            // When Mode is null, the boxed null passes to Convert.ToByte(object), which returns 0.
            this._model.Iec61850.Common.Mode = Convert.ToByte(_viewModel.Iec61850Model.Common.Mode?.Index);
        }

        /// <summary>
        /// Copies the five MMS addressing fields unchanged into a new settings object.
        /// </summary>
        public virtual void VModelToModelIec61850Mms()
        {
            this._model.Iec61850.Mms = new Model.TIec61850SettingsMms();
            this._model.Iec61850.Mms.P_Selector = _viewModel.Iec61850Model.Mms.P_Selector;
            this._model.Iec61850.Mms.S_Selector = _viewModel.Iec61850Model.Mms.S_Selector;
            this._model.Iec61850.Mms.T_Selector = _viewModel.Iec61850Model.Mms.T_Selector;
            this._model.Iec61850.Mms.AP_Title = _viewModel.Iec61850Model.Mms.AP_Title;
            this._model.Iec61850.Mms.AE_Qualifer = _viewModel.Iec61850Model.Mms.AE_Qualifer;
        }
    }
}
