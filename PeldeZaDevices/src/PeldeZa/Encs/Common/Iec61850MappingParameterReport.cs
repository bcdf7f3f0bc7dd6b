/*
 * Specialises the mapping for a value carried in a selected report: it records the report and the
 * value, quality and time entries, and copies them onto a slot whenever one is bound.
 */
using Es.Devices.Common.Protocols.Iec61850.Import;
using System;
using System.Linq;

namespace PeldeZa.Encs.Common
{
    public class Iec61850MappingParameterReport : Iec61850MappingParameter
    {
        private Iec61850FileImporterReportSelected _reportSelected;

        private BasicValue _basicValue;
        private BasicValue _qValue;
        private BasicValue _tValue;

        /// <summary>
        /// Position of this report in the importer's SelectedReports, or -1 if it is not in that
        /// list.
        /// </summary>
        public int ReportIndex
        {
            get { return _importer.SelectedReports.IndexOf(ReportSelected); }
        }

        public Iec61850FileImporterReportSelected ReportSelected { get { return _reportSelected; } }

        public BasicValue BasicValue { get { return _basicValue; } }

        public BasicValue QValue { get { return _qValue; } }

        public BasicValue TValue { get { return _tValue; } }

        public override string DataObjectName
        {
            get
            {
                // Splits the value path once at the first dot and keeps the rest; for example
                // "LD0/XCBR1.Pos.stVal" gives "Pos.stVal". Falls back to the data object name when
                // there is no value.
                return BasicValue != null ? BasicValue.Path.Split(new char[] { '.' }, 2).LastOrDefault() : _dataObject.DataObjectName;
            }
        }

        public override string Description
        {
            get { return ReportSelected?.ReportProxy?.Name; }
        }

        public Iec61850MappingParameterReport(Iec61850FileImporter importer, Iec61850FileImporterReportSelected reportSelected, Iec61850MappingParameterTypeEnum type, FcdaGroup dataObject, 
            BasicValue basicValue = null, 
            BasicValue qValue = null,
            BasicValue tValue = null) : base(importer, type, dataObject)
        {
            _reportSelected = reportSelected;
            _basicValue = basicValue;
            _qValue = qValue;
            _tValue = tValue;
        }

        protected override void SelectedParameterSpecificInit()
        {
            // Called by the base setter each time a slot is bound, so the slot carries the report
            // and values of the mapping now holding it.
            _selectedParameter.Report = ReportSelected.ReportProxy.Report;
            _selectedParameter.BasicValue = _basicValue;
            _selectedParameter.QValue = _qValue;
            _selectedParameter.TValue = _tValue;
        }
    }
}
