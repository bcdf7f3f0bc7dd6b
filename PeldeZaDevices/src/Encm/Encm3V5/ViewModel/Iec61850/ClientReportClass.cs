using System;
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// One report entry of a client. String setters pass values through a validator and raise
    /// change notification, and each numeric property has a string twin for text binding.
    /// </summary>
    public class ClientReportClass : NotifyPropertyChanged
    {
        protected Encm3V5ViewModel _viewModel;

        #region describer
        /// <summary>
        /// Short description
        /// </summary>
        public string Description => string.IsNullOrEmpty(RptID) ? "Report" : $"Report ({RptID})";
        #endregion describer

        private string _ld;
        /// <summary>
        /// Report LD (Name of the reported LD)
        /// </summary>
        public string Ld
        {
            get { return _ld; }
            set
            {
                _ld = Encm3V5Features.Iec61850_Validation_ObjectRefference(value);
                OnPropertyChanged();
            }
        }

        private string _name;
        /// <summary>
        /// Report LN.rptId object name (Name of logical node or GSE control block (limited to 32 chars))
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = Encm3V5Features.Iec61850_Validation_ObjectRefference(value);
                OnPropertyChanged();
            }
        }

        private string _rptID;
        /// <summary>
        /// Unique ID of the reported data set (Unique Report ID)
        /// </summary>
        public string RptID
        {
            get { return _rptID; }
            set
            {
                _rptID = Encm3V5Features.Iec61850_Validation_VisibleString(value);
                OnPropertyChanged();
            }
        }

        private string _dataSet;
        /// <summary>
        /// Name of the reported data set (localized data set name reference)
        /// </summary>
        public string DataSet
        {
            get { return _dataSet; }
            set
            {
                _dataSet = Encm3V5Features.Iec61850_Validation_ObjectRefference(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reporting optional fields bit string
        /// </summary>
        public OptFlds OptFlds { get; set; }

        /// <summary>
        /// Bit pairs that enable the client to obligate the IED to issue reports an conditions
        /// </summary>
        public TrgOps TrgOps { get; set; }

        /// <summary>
        /// Writing buffered report parameters
        /// </summary>
        public ClientWriteParametersClass WriteParameters { get; set; }

        private uint _confRev = 1;
        /// <summary>
        /// Configuration revision number
        /// </summary>
        public uint ConfRev
        {
            get { return _confRev; }
            set
            {
                // ConfRev never drops below 1: setting 0 stores 1. ConfRevString is notified too,
                // so a text binding shows the clamped value.
                _confRev = value < 1 ? 1 : value;
                OnPropertyChanged();
                OnPropertyChanged("ConfRevString");
            }
        }

        public string ConfRevString
        {
            get { return ConfRev.ToString(); }
            set
            {
                // Typed text goes through the ConfRev setter, so the lower bound of 1 applies to
                // it as well.
                ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
                OnPropertyChanged();
            }
        }

        public string ConfRevDescription => "ConfRev";

        public string ConfRevToolTip => ConfRevDescription;

        private uint _bufTm;
        /// <summary>
        /// Buffer time in ms for buffered reporting
        /// </summary>
        public uint BufTm
        {
            get { return _bufTm; }
            set
            {
                // Unlike ConfRev, BufTm has no lower bound, so 0 is stored as given.
                _bufTm = value;
                OnPropertyChanged();
                OnPropertyChanged("BufTmString");
            }
        }

        public string BufTmString
        {
            get { return BufTm.ToString(); }
            set
            {
                BufTm = InputValueValidator.ConvertToUint32Valid(value, BufTm);
                OnPropertyChanged();
            }
        }

        private uint _intgPd;
        /// <summary>
        /// Integrity report period
        /// </summary>
        public uint IntgPd
        {
            get { return _intgPd; }
            set
            {
                // IntgPd has no bound either, so 0 is accepted.
                _intgPd = value;
                OnPropertyChanged();
                OnPropertyChanged("IntgPdString");
            }
        }

        public string IntgPdString
        {
            get { return IntgPd.ToString(); }
            set
            {
                IntgPd = InputValueValidator.ConvertToUint32Valid(value, IntgPd);
                OnPropertyChanged();
            }
        }

        public ClientReportClass(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;

            #region Create describer

            // Because RptID starts empty, Description reads "Report". An RptID of "R1" makes it
            // "Report (R1)".
            RptID = string.Empty;
            #endregion Create describer

            OptFlds = new OptFlds();
            TrgOps = new TrgOps();
            ConfRev = 1;
            WriteParameters = new ClientWriteParametersClass();
        }

        /// <summary>
        /// Copies of the client report structure
        /// </summary>
        /// <param name="report">Copied client report structure</param>
        public void Copy(ClientReportClass report)
        {
            // Copy assigns through the setters, so the source values pass through validation again
            // and every property raises change notification.
            Ld = report.Ld;
            Name = report.Name;
            RptID = report.RptID;
            DataSet = report.DataSet;
            // These three objects are filled in place rather than replaced, so any reference to
            // them held elsewhere stays current.
            OptFlds.Copy(report.OptFlds);
            TrgOps.Copy(report.TrgOps);
            WriteParameters.Copy(report.WriteParameters);
            ConfRev = report.ConfRev;
            BufTm = report.BufTm;
            IntgPd = report.IntgPd;
        }
    }
}
