/*
 * A wizard page that matches each of a device's Ts and Ti parameters to data entries from the
 * report chosen in the shared importer. On Finish it writes that report's address, report control
 * settings and the matches into the device. Setting SourceDevice or navigating to the page
 * rebuilds the parameter list from the device, and the view reaches the page through
 * parameterAssignPage. Finish copies connection and report fields first; ApplyParameters then
 * walks the device's IEC 61850 parameters and fills their Base nesting data from the matched
 * entries.
 */
using System.Linq;
using System.Windows.Controls;
using Bradalia.Common.Iec61850.Cid;
using System.Collections.Generic;
using Belvovex.Common;
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Properties;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec61850MmsReportSubscriberDataAssignPage : WizardPageControl
    {
        protected Iec61850Device _device;
        /// <summary>
        /// Subclasses override this to extend PageDescription; the base adds nothing, so the
        /// description then ends in a space.
        /// </summary>
        public virtual string ParameterDescription { get => string.Empty; }
        public string PageDescription { get => string.Format("{0} {1}", Localization.SettingUpMatching, ParameterDescription); }
        public Iec61850Device SourceDevice
        {
            get { return _device; }
            set
            {
                _device = value;
                // Setting the device rebuilds the parameter list at once and reads mappings from
                // Importer, so assigning Importer first lets that rebuild see it.
                UpdateDevice();
            }
        }

        protected virtual void UpdateDevice()
        {
            OnPropertyChanged("SourceDevice");
            UpdateSubscriberParameterList();
        }

        protected virtual void UpdateSubscriberParameterList()
        {
            // Each rebuild creates new entries, so value, quality and timestamp choices made
            // earlier on this page are dropped.
            subscriberParameterList.Clear();
            foreach (var p in _device.Parameters)
            {
                // Ts parameters become Di entries and Ti parameters become Ai entries; other types
                // are skipped, so list positions follow only the Ts/Ti parameters in device order.
                // Each entry gets the selected report's DataMapping, or null when no importer or
                // report is set.
                if (p.ParameterType == ParameterTypeEnum.Ts)
                    subscriberParameterList.Add(new Iec61850MmsReportSubscriberParameterDi() { Name = p.AddressName, ListDataMapping = Importer?.SelectedReport?.DataMapping });
                if (p.ParameterType == ParameterTypeEnum.Ti)
                    subscriberParameterList.Add(new Iec61850MmsReportSubscriberParameterAi() { Name = p.AddressName, ListDataMapping = Importer?.SelectedReport?.DataMapping });
            }
        }
        public ObservableCollection<Iec61850MmsReportSubscriberParameter> subscriberParameterList { get; set; }
        private Iec61850MmsReportSubscriberParameter _subscriberParameter;
        public Iec61850MmsReportSubscriberParameter subscriberParameter
        {
            get
            {
                // With nothing chosen, the getter falls back to the first list entry, so the view
                // shows a selection as soon as the list has items; it yields null when the list is
                // empty.
                return _subscriberParameter == null ? (subscriberParameterList?.Count > 0 ? subscriberParameterList.First() : null) : _subscriberParameter;
            }
            set
            {
                _subscriberParameter = value;
                OnPropertyChanged("subscriberParameter");
            }
        }
        public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }
        public Iec61850MmsReportSubscriberDataAssignPage() : base()
        {
            subscriberParameterList = new ObservableCollection<Iec61850MmsReportSubscriberParameter>();
            Control = new Iec61850MmsReportSubscriberDataAssignPageView() { parameterAssignPage = this };
        }
        public override void AfterNavigate()
        {
            base.AfterNavigate();
            UpdateDevice();
            // Clearing the choice after the rebuild drops the reference to an entry of the old
            // list and lets the getter fall back to the new first entry.
            subscriberParameter = null;
            OnPropertyChanged("Importer");
        }

        public override void Finish()
        {
            // Reads Importer.SelectedReport without checks, so both must be set; the address bytes
            // are wrapped into the device's IP_adr.
            _device.IP = new IP_adr(Importer.SelectedReport.Address.Ip.GetAddressBytes());
            _device.Client.Mms.AP_Title = Importer.SelectedReport.Address.AppTitle;
            _device.Client.Mms.AE_Qualifer = Importer.SelectedReport.Address.AEQualifier;
            _device.Client.Mms.P_Selector = Importer.SelectedReport.Address.PSelector;
            _device.Client.Mms.S_Selector = Importer.SelectedReport.Address.SSelector;
            _device.Client.Mms.T_Selector = Importer.SelectedReport.Address.TSelector;

            // Ld joins IED name and logical device name directly, e.g. "IED1" and "LD0" give
            // "IED1LD0"; DataSet adds "/" and the dataset path to that, and the report name gets
            // "01" appended.
            _device.Client.Report.Ld = Importer.SelectedReport.IedName + Importer.SelectedReport.LogicDeviceName;
            _device.Client.Report.Name = Importer.SelectedReport.NamePath + "01";
            _device.Client.Report.RptID = Importer.SelectedReport.Identifier;
            _device.Client.Report.DataSet = Importer.SelectedReport.IedName + Importer.SelectedReport.LogicDeviceName + "/" + Importer.SelectedReport.DatasetPath;
            _device.Client.Report.ConfRev = Importer.SelectedReport.ConfRev;
            _device.Client.Report.BufTm = Importer.SelectedReport.BufTm;
            _device.Client.Report.IntgPd = Importer.SelectedReport.IntgPd;

            // Optional fields and, after them, trigger options are copied flag by flag from the
            // report onto the device's client report.
            _device.Client.Report.OptFlds.sequence_number = Importer.SelectedReport.OptFlds.SequenceNumber;
            _device.Client.Report.OptFlds.report_time_stamp = Importer.SelectedReport.OptFlds.TimeStamp;
            _device.Client.Report.OptFlds.reason_for_inclusion = Importer.SelectedReport.OptFlds.InclusionReason;
            _device.Client.Report.OptFlds.data_set_name = Importer.SelectedReport.OptFlds.DataSetName;
            _device.Client.Report.OptFlds.data_reference = Importer.SelectedReport.OptFlds.DataReference;
            _device.Client.Report.OptFlds.buffer_overflow = Importer.SelectedReport.OptFlds.BufferOverflow;
            _device.Client.Report.OptFlds.entryID = Importer.SelectedReport.OptFlds.EntryID;
            _device.Client.Report.OptFlds.conf_revision = Importer.SelectedReport.OptFlds.ConfigurationRevision;
            _device.Client.Report.OptFlds.segmentation = Importer.SelectedReport.OptFlds.Segmentation;

            _device.Client.Report.TrgOps.data_change = Importer.SelectedReport.TrgOps.DataChange;
            _device.Client.Report.TrgOps.quality_change = Importer.SelectedReport.TrgOps.QualityChange;
            _device.Client.Report.TrgOps.data_update = Importer.SelectedReport.TrgOps.DataUpdate;
            _device.Client.Report.TrgOps.integrity = Importer.SelectedReport.TrgOps.Integrity;
            _device.Client.Report.TrgOps.general_interrogation = Importer.SelectedReport.TrgOps.GeneralInterrogation;

            // The parameter matches are applied last, after the connection and report settings.
            ApplyParameters();
        }
        /// <summary>
        /// Writes one matched entry into an address Base: a value type code, then the nesting level
        /// and indexes for value, quality and timestamp. A value type other than BOOLEAN, INT32 or
        /// FLOAT32 leaves ValueType unchanged.
        /// </summary>
        protected virtual void ApplyParametersBase(Iec61850ParameterAddressBase Base, Iec61850MmsReportSubscriberParameter parameter)
        {
            // Trace: a BOOLEAN value sets ValueType to 3, INT32 sets 5, FLOAT32 sets 7.
            if (parameter.Value.Type == "BOOLEAN")
                Base.ValueType = 3;
            if (parameter.Value.Type == "INT32")
                Base.ValueType = 5;
            if (parameter.Value.Type == "FLOAT32")
                Base.ValueType = 7;

            // The nesting level is the index count, e.g. indexes [2, 0, 1] give level 3 and fill
            // ValueNestingIndexes[0] to [2]; the Base index arrays must have at least that many
            // slots.
            Base.ValueNestingLevel = (byte)parameter.Value?.Indexes.Count;

            for (int i = 0; i < parameter.Value?.Indexes.Count; i++)
            {
                Base.ValueNestingIndexes[i].Value = parameter.Value.Indexes[i];
            }

            // A missing quality or timestamp match sets its nesting level to 0 and leaves its
            // index slots as they were.
            if (parameter.Quality == null)
                Base.QualityNestingLevel = 0;
            else
            {
                Base.QualityNestingLevel = (byte)parameter.Quality?.Indexes.Count;
                for (int i = 0; i < parameter.Quality.Indexes.Count; i++)
                {
                    Base.QualityNestingIndexes[i].Value = parameter.Quality.Indexes[i];
                }
            }

            if (parameter.TimeStamp == null)
                Base.TimeNestingLevel = 0;
            else
            {
                Base.TimeNestingLevel = (byte)parameter.TimeStamp?.Indexes.Count;
                for (int i = 0; i < parameter.TimeStamp.Indexes.Count; i++)
                {
                    Base.TimeNestingIndexes[i].Value = parameter.TimeStamp.Indexes[i];
                }
            }
        }

        /// <summary>
        /// Pairs by position: the i-th Iec61850ParameterAddress or Iec61850ParameterAddressTs, in
        /// device order, takes the i-th entry of subscriberParameterList.
        /// </summary>
        protected virtual void ApplyParameters()
        {
            List<ParameterAddress> ListParameterAdress = _device.Parameters.Where(p => p is Iec61850ParameterAddress || p is Iec61850ParameterAddressTs).ToList();

            for (int i = 0; i < ListParameterAdress.Count; i++)
            {
                Iec61850ParameterAddressBase Base = null;

                // Both address kinds expose a Base, and whichever type matches supplies it.
                if (ListParameterAdress[i] is Iec61850ParameterAddress)
                    Base = (ListParameterAdress[i] as Iec61850ParameterAddress).Base;

                if (ListParameterAdress[i] is Iec61850ParameterAddressTs)
                    Base = (ListParameterAdress[i] as Iec61850ParameterAddressTs).Base;

                // An entry with no value match sets the value nesting level to 0; otherwise the
                // whole entry is applied.
                if (subscriberParameterList[i].Value == null)
                    Base.ValueNestingLevel = 0;
                else if (Base != null)
                    ApplyParametersBase(Base, subscriberParameterList[i]);
            }
        }
    }
    /// <summary>
    /// Interaction logic for Iec61850MmsReportSubscriberDataAssignPageView.xaml
    /// </summary>
    public partial class Iec61850MmsReportSubscriberDataAssignPageView : UserControl
    {
        /// <summary>
        /// Set by the page's constructor; since the view is its own data context, XAML bindings
        /// reach page data through this property.
        /// </summary>
        public Iec61850MmsReportSubscriberDataAssignPage parameterAssignPage { get; set; }
        public Iec61850MmsReportSubscriberDataAssignPageView()
        {
            InitializeComponent();
            this.DataContext = this;
        }
    }
}
