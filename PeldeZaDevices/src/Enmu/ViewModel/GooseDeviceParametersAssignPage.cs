/*
 * Base wizard page that matches a GOOSE subscriber device's parameters against data units of a
 * GOOSE imported from a configuration file. Setting gooseDevice, or navigating to the page,
 * rebuilds the rows through the overridable UpdateGooseSubscriberParameterList. Finish copies the
 * selected GOOSE control block settings into the device, then writes the rows through
 * ApplyParameters and ApplyParameter. Subclasses supply the row list, the parameter kind shown in
 * PageDescription and the way rows reach device addresses; the base versions build and apply
 * nothing.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using Bradalia.Common.Iec61850.Cid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseDeviceParametersAssignPage : WizardPageControl
    {
        private GooseSubscriberParameter _gooseSubscriberParameter;
        protected GooseDevice _gooseDevice;

        public virtual string ParameterDescription => string.Empty;

        public string PageDescription => $"{Localization.SettingUpMatching} {ParameterDescription}";

        public GooseDevice gooseDevice
        {
            get => _gooseDevice;
            // Any assignment, even of the same device, raises the change again and rebuilds the
            // rows.
            set
            {
                _gooseDevice = value;
                UpdateGooseDevice();
            }
        }

        protected virtual void UpdateGooseDevice()
        {
            OnPropertyChanged(nameof(gooseDevice));
            UpdateGooseSubscriberParameterList();
        }

        protected virtual void UpdateGooseSubscriberParameterList()
        {

        }

        /// <summary>
        /// Units that share data object, LN instance, LD instance, prefix and IED instance fall
        /// into one group. A null or empty prefix is left out of the key, so both group alike.
        /// </summary>
        protected static string GetGroupName(Enip2MCidGooseDataUnit dataUnit)
        {
            if (string.IsNullOrEmpty(dataUnit.Prefix))
                return $"doName={dataUnit.DataObjectName} lnInst={dataUnit.LogicalNodeInstance} ldInst={dataUnit.LogicalDeviceInstance} iedInst={dataUnit.IedInstance}";
            else
                return $"doName={dataUnit.DataObjectName} lnInst={dataUnit.LogicalNodeInstance} ldInst={dataUnit.LogicalDeviceInstance} prefix={dataUnit.Prefix} iedInst={dataUnit.IedInstance}";
        }

        protected static GooseSubscriberParameterMapping CreateParameterDataObject(IGrouping<string, Enip2MCidGooseDataUnit> group)
        {
            return new GooseSubscriberParameterMapping();
        }

        /// return 255 - undefined
        private static byte GetDataAttributeIndex(IEnumerable<Enip2MCidGooseDataUnit> dataUnits, string dataAttributeName)
        {
            // When several units share the name, the first one wins.
            var dataAttributeUnit = dataUnits.FirstOrDefault(x => x.DataAttributeName == dataAttributeName);
            return dataAttributeUnit != null ? (byte)dataAttributeUnit.Index : (byte)255;
        }

        public ObservableCollection<GooseSubscriberParameter> GooseSubscriberParameterList { get; set; }

        public GooseSubscriberParameter GooseSubscriberParameter
        {
            // Without an explicit selection, the first row is shown, or null when there are no
            // rows. Setting null brings this fallback back.
            get => _gooseSubscriberParameter ?? (GooseSubscriberParameterList?.Count > 0 ? GooseSubscriberParameterList.First() : null);
            set
            {
                _gooseSubscriberParameter = value;
                OnPropertyChanged(nameof(GooseSubscriberParameter));
            }
        }

        public GooseSubscriberFileImporter Importer { get; set; }

        public GooseDeviceParametersAssignPage() : base()
        {
            GooseSubscriberParameterList = new ObservableCollection<GooseSubscriberParameter>();
            // AI and DI pages inherit this constructor, so both use this same view.
            Control = new GooseDeviceParameterAssignPageView
            {
                gooseDeviceParameterAssignPage = this
            };
        }

        public override void AfterNavigate()
        {
            base.AfterNavigate();

            // Rebuilding here picks up a GOOSE chosen on the import page after gooseDevice was
            // set.
            UpdateGooseDevice();

            OnPropertyChanged(nameof(GooseSubscriberParameter));
            OnPropertyChanged(nameof(Importer));
        }

        public override void Finish()
        {
            // Importer and its SelectedGoose must both be non-null here.
            _gooseDevice.Ied = Importer.SelectedGoose.IedName;
            _gooseDevice.Ld = Importer.SelectedGoose.LogicDeviceName;
            _gooseDevice.GoCBName = Importer.SelectedGoose.Name;
            _gooseDevice.DataSet = Importer.SelectedGoose.DatasetPath;
            _gooseDevice.GoID = Importer.SelectedGoose.Identifier;
            _gooseDevice.ConfRev = Importer.SelectedGoose.ConfRev;
            // A missing MAC address is stored as an empty string.
            _gooseDevice.DstAddressAddr.MACstring = Importer.SelectedGoose.MacAddress == null ? "" : Importer.SelectedGoose.MacAddress;
            // VLAN, APPID and priority are narrowed to UInt16 by explicit casts.
            _gooseDevice.DstAddressVLAN = (UInt16)Importer.SelectedGoose.VlanId;
            _gooseDevice.DstAddressAPPID = (UInt16)Importer.SelectedGoose.AppId;
            _gooseDevice.DstAddressPriority = (UInt16)Importer.SelectedGoose.VlanPriority;

            // Parameter writes run last, after all control block fields are set.
            ApplyParameters();
        }

        protected virtual void ApplyParameters()
        {

        }

        protected virtual EnumDescriptor GetDeviceParameterId(GooseSubscriberParameter gooseParameter)
        {
            // Any used value, quality or timestamp gives identifier 0. Otherwise the mapping's
            // Type decides it, and the cast requires a GooseSubscriberDioMapping.
            return EnmuFeatures.GetGooseSubscriberIdExternalParameter(
                gooseParameter.ValParameterUse || gooseParameter.QParameterUse || gooseParameter.TParameterUse
                ? (byte)0 : (byte)((GooseSubscriberDioMapping)gooseParameter.ParameterMapping).Type);
        }

        /// <summary>
        /// Each dataset index is copied even when its use flag is off; only the matching Enable
        /// flag marks it as in use.
        /// </summary>
        protected virtual void ApplyParameter(GooseSubscriberParameterAddress deviceParameter, GooseSubscriberParameter gooseParameter)
        {
            deviceParameter.Id = GetDeviceParameterId(gooseParameter);

            deviceParameter.StructureDataSetIndexEnable = gooseParameter.StructureParameterUse;
            deviceParameter.StructureDataSetIndex = gooseParameter.ParameterMapping.StructureParameterIndex;

            deviceParameter.StValDataSetIndexEnable = gooseParameter.ValParameterUse;
            deviceParameter.StValDataSetIndex = gooseParameter.ParameterMapping.ValParameterIndex;

            deviceParameter.qDataSetIndexEnable = gooseParameter.QParameterUse;
            deviceParameter.qDataSetIndex = gooseParameter.ParameterMapping.QParameterIndex;

            deviceParameter.tDataSetIndexEnable = gooseParameter.TParameterUse;
            deviceParameter.tDataSetIndex = gooseParameter.ParameterMapping.TParameterIndex;
        }
    }
}
