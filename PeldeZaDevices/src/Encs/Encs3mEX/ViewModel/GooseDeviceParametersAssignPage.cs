/*
 * Base wizard page that maps a GooseDevice's parameter addresses onto the dataset of the GOOSE
 * chosen in Importer. Setting gooseDevice or navigating to the page calls
 * UpdateGooseSubscriberParameterList, which subclasses override to fill
 * GooseSubscriberParameterList. Finish copies the selected GOOSE control block's identity and
 * addressing into the device, then calls ApplyParameters. Subclasses override ApplyParameters to
 * write each row through ApplyParameter. Importer and its SelectedGoose must be set before Finish.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseDeviceParametersAssignPage : WizardPageControl
    {
        /// <summary>
        /// Protected so subclasses read it directly; writing the field instead of gooseDevice skips
        /// the rebuild.
        /// </summary>
        protected GooseDevice _gooseDevice;
        /// <summary>
        /// Null means no explicit choice, and the getter then falls back to the first row.
        /// </summary>
        private GooseSubscriberParameter _gooseSubscriberParameter;
        public virtual string ParameterDescription => string.Empty;
        /// <summary>
        /// Joins the localized prefix with the subclass's text, for example "DI" on the DIO page.
        /// </summary>
        public string PageDescription => $"{Properties.Localization.SettingUpMatching} {ParameterDescription}";

        public GooseDevice gooseDevice
        {
            get => _gooseDevice;
            set
            {
                _gooseDevice = value;
                // Every assignment, even of the same device, notifies and rebuilds the rows.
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
        /// The key identifies one data object across IED, logical device and logical node. A null
        /// and an empty prefix both take the shorter form, so they group together.
        /// </summary>
        protected static string GetGroupName(global::Bradalia.Common.Iec61850.Cid.Enip2MCidGooseDataUnit dataUnit)
        {
            if (string.IsNullOrEmpty(dataUnit.Prefix))
                return
                    $"doName={dataUnit.DataObjectName} lnInst={dataUnit.LogicalNodeInstance} ldInst={dataUnit.LogicalDeviceInstance} iedInst={dataUnit.IedInstance}";
            return
                $"doName={dataUnit.DataObjectName} lnInst={dataUnit.LogicalNodeInstance} ldInst={dataUnit.LogicalDeviceInstance} prefix={dataUnit.Prefix} iedInst={dataUnit.IedInstance}";
        }
        protected static GooseSubscriberParameterMapping CreateParameterDataObject(IGrouping<string, global::Bradalia.Common.Iec61850.Cid.Enip2MCidGooseDataUnit> group) => new GooseSubscriberParameterMapping
        {
        };
        private static byte GetDataAttributeIndex(IEnumerable<global::Bradalia.Common.Iec61850.Cid.Enip2MCidGooseDataUnit> dataUnits, string dataAttributeName)
        {
            var daType = dataUnits.FirstOrDefault(x => x.DataAttributeName == dataAttributeName);
            // 255 is the "not found" index, the same value the mappings use for a missing q or t.
            return daType == null ? (byte)255 : (byte)daType.Index;
        }

        public ObservableCollection<GooseSubscriberParameter> GooseSubscriberParameterList
        {
            get; set;
        }

        public GooseSubscriberParameter GooseSubscriberParameter
        {
            // The fallback is not stored, so it follows the list's current first row until a row
            // is chosen explicitly.
            get { return _gooseSubscriberParameter ?? (GooseSubscriberParameterList?.Count > 0 ? GooseSubscriberParameterList.First() : null); }
            set
            {
                _gooseSubscriberParameter = value;
                OnPropertyChanged(nameof(GooseSubscriberParameter));
            }
        }
        public GooseSubscriberFileImporter Importer { get; set; }
        public GooseDeviceParametersAssignPage()
        {
            GooseSubscriberParameterList = new ObservableCollection<GooseSubscriberParameter>();
            // The view gets a back reference to this page so its bindings can read it.
            Control = new GooseDeviceParameterAssignPageView { gooseDeviceParameterAssignPage = this };
        }

        public override void AfterNavigate()
        {
            base.AfterNavigate();
            // Rebuilding on each visit picks up a GOOSE newly chosen on the import page.
            UpdateGooseDevice();
            // Raised because the getter's fallback depends on the rebuilt list.
            OnPropertyChanged(nameof(GooseSubscriberParameter));
            OnPropertyChanged(nameof(Importer));
        }

        public override void Finish()
        {
            //Теперь пишем все в устройство
            //Общие
            _gooseDevice.Ied = Importer.SelectedGoose.IedName;
            _gooseDevice.Ld = Importer.SelectedGoose.LogicDeviceName;
            _gooseDevice.GoCBName = Importer.SelectedGoose.Name;
            _gooseDevice.DataSet = Importer.SelectedGoose.DatasetPath;
            _gooseDevice.GoID = Importer.SelectedGoose.Identifier;
            _gooseDevice.ConfRev = Importer.SelectedGoose.ConfRev;
            // A null MAC becomes an empty string before it is assigned.
            _gooseDevice.DstAddressAddr.MACstring = Importer.SelectedGoose.MacAddress ?? "";
            _gooseDevice.DstAddressVLAN = (ushort)Importer.SelectedGoose.VlanId;
            _gooseDevice.DstAddressAPPID = (ushort)Importer.SelectedGoose.AppId;
            _gooseDevice.DstAddressPriority = (byte)Importer.SelectedGoose.VlanPriority;
            //Ai, AC, DI, DO, DC в наследниках
            ApplyParameters();
        }

        protected virtual void ApplyParameters()
        {

        }

        /// <summary>
        /// The id is 0 when value, quality or time is used; otherwise it comes from the mapping's
        /// Type. The cast requires a GooseSubscriberDioMapping.
        /// </summary>
        protected virtual EnumDescriptor GetDeviceParameterId(GooseSubscriberParameter gooseParameter) =>
            Encs3mEXFeatures.GetGooseSubscriberIdExternalParameter(
                gooseParameter.ValParameterUse || gooseParameter.QParameterUse || gooseParameter.TParameterUse
                    ? (byte)0
                    : (byte)((GooseSubscriberDioMapping)gooseParameter.ParameterMapping).Type);

        protected virtual void ApplyParameter(GooseSubscriberParameterAddress deviceParameter, GooseSubscriberParameter gooseParameter)
        {
            // Rows without a mapping leave the device address untouched.
            if (gooseParameter.ParameterMapping == null)
                return;
            deviceParameter.Id = GetDeviceParameterId(gooseParameter);
            //Структура
            deviceParameter.StructureDataSetIndexEnable = gooseParameter.StructureParameterUse;
            // Indexes are copied even when their enable flag is false, so a 255 placeholder can be
            // written with the flag off.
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
