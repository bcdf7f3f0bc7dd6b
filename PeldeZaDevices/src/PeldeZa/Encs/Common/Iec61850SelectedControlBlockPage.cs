/*
 * Wizard page for choosing GOOSE or report control blocks found by the importer; it decides when
 * the wizard may go on and starts assignment before moving on.
 */
using System;

namespace PeldeZa.Encs.Common
{
    public class Iec61850SelectedControlBlockPage : WizardPageControl
    {
        public Iec61850FileImporter Importer { get; set; }

        public Iec61850SelectedControlBlockType Type { private get; set; }

        public bool IsGoose 
        {
            get { return Type == Iec61850SelectedControlBlockType.GOOSE; }
        }

        public bool IsReport
        {
            get { return Type == Iec61850SelectedControlBlockType.REPORT; }
        }

        public Iec61850SelectedControlBlockPage(Iec61850FileImporter importer, Iec61850SelectedControlBlockType type)
        {
            Importer = importer;
            Type = type;
            Control = new Iec61850SelectedControlBlockPageView() { Page = this };
        }

        public override bool IsReady()
        {
            // Not ready without IEDs. GOOSE: not ready when GOOSE loading is on but none were
            // found. Report: ready only when reports or controls are loaded and at least one
            // exists. Any other type is ready.
            if (Importer?.Ieds?.Count == 0) return false;

            if (IsGoose)
            {
                if (Importer.SclOptions.LoadGoose && Importer.Gooses.Count == 0) return false;
            }
            if (IsReport)
            {
                if (Importer.SclOptions.LoadReports && Importer.ReportsProxy.Count > 0) return true;
                if (Importer.SclOptions.LoadControls && Importer.Controls.Count > 0) return true;

                return false;
            }
            return true;
        }

        public override void BeforeNext()
        {
            Importer.StartAssigned();
        }

        public override void Finish()
        {
            Importer.Finish();
        }
    }
}
