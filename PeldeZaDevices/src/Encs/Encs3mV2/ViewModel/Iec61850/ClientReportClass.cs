/*
 * Holds the editable settings of one IEC 61850 report. Each string setter stores what a validation
 * helper returns rather than the raw input. ConfRev, BufTm and IntgPd each have a string twin for
 * text binding. The twin converts the text and assigns it through the numeric setter, which raises
 * the notifications for both names. Copy pulls another report's values through the same setters.
 */
using PeldeZa.Encs.Common;
using EnsCommon;


namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class ClientReportClass : NotifyPropertyChanged
    {
        /// <summary>
        /// Example: RptID "rpt1" gives "Report (rpt1)"; a null or empty RptID gives plain "Report".
        /// </summary>
        public string Description => string.IsNullOrEmpty(RptID) ? "Report" : "Report (" + RptID + ")";

        protected Encs3mV2ViewModel _viewModel;

        uint _confRev = 1;
        public uint ConfRev
        {
            get => _confRev;
            set
            {
                // A value of 0 is stored as 1, so ConfRev never drops below 1. ConfRevString is
                // also announced because it is computed from this field.
                _confRev = value < 1 ? 1 : value;
                OnPropertyChanged("ConfRev");
                OnPropertyChanged("ConfRevString");
            }
        }

        public string ConfRevString
        {
            get => ConfRev.ToString();
            set
            {
                // The converted text goes through the ConfRev setter, so a converted 0 still ends
                // up as 1.
                ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
                OnPropertyChanged("ConfRevString");
            }
        }

        public string ConfRevDescription => "ConfRev";

        public string ConfRevToolTip => ConfRevDescription;

        private string _ld;
        public string Ld
        {
            get => _ld;
            set
            {
                // Reading Ld back may differ from what was assigned, because the field keeps the
                // helper's result; Name and DataSet work the same way.
                _ld = Encs3mV2Features.Iec61850_Validation_ObjectRefference(value);
                OnPropertyChanged("Ld");
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = Encs3mV2Features.Iec61850_Validation_ObjectRefference(value);
                OnPropertyChanged("Name");
            }
        }

        private string _rptID;
        public string RptID
        {
            get => _rptID;
            set
            {
                // RptID goes through the visible-string check rather than the object-reference
                // check used by Ld, Name and DataSet.
                _rptID = Encs3mV2Features.Iec61850_Validation_VisibleString(value);
                OnPropertyChanged("RptID");
            }
        }

        private string _dataSet;
        public string DataSet
        {
            get => _dataSet;
            set
            {
                _dataSet = Encs3mV2Features.Iec61850_Validation_ObjectRefference(value);
                OnPropertyChanged("DataSet");
            }
        }
        public OptFlds OptFlds { get; set; }
        public TrgOps TrgOps { get; set; }
        public ClientWriteParametersClass WriteParameters { get; set; }

        private  uint _bufTm;
        public uint BufTm
        {
            get => _bufTm;
            set
            {
                // Unlike ConfRev, there is no lower bound here, so 0 is accepted; IntgPd behaves
                // the same.
                _bufTm = value;
                OnPropertyChanged("BufTm");
                OnPropertyChanged("BufTmString");
            }
        }
        public string BufTmString
        {
            get => BufTm.ToString();
            set
            {
                BufTm = InputValueValidator.ConvertToUint32Valid(value, BufTm);
                OnPropertyChanged("BufTmString");
            }
        }
        private  uint _intgPd;
        public uint IntgPd
        {
            get => _intgPd;
            set
            {
                _intgPd = value;
                OnPropertyChanged("IntgPd");
                OnPropertyChanged("IntgPdString");
            }
        }
        public string IntgPdString
        {
            get => IntgPd.ToString();
            set
            {
                IntgPd = InputValueValidator.ConvertToUint32Valid(value, IntgPd);
                OnPropertyChanged("IntgPdString");
            }
        }

        public ClientReportClass(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            // RptID is the only string initialised here; Ld, Name and DataSet stay null until
            // assigned.
            RptID = string.Empty;
            // The nested objects must exist before Copy runs, because Copy fills them in place.
            OptFlds = new OptFlds();
            TrgOps = new TrgOps();
            ConfRev = 1;
            WriteParameters = new ClientWriteParametersClass();
        }

        public void Copy(ClientReportClass report)
        {
            // Each value is assigned through its property, so validation, the ConfRev floor and
            // the notifications all run again. The nested objects are filled in place rather than
            // replaced.
            Ld = report.Ld;
            Name = report.Name;
            RptID = report.RptID;
            DataSet = report.DataSet;
            OptFlds.Copy(report.OptFlds);
            TrgOps.Copy(report.TrgOps);
            WriteParameters.Copy(report.WriteParameters);
            ConfRev = report.ConfRev;
            BufTm = report.BufTm;
            IntgPd = report.IntgPd;
        }
    }
}
