using PeldeZa.Devices.Bradalia.Bradalia3mEX.ViewModel;
using EnsCommon.Report;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Bradalia.Bradalia3mEX.Model.RSTP;
using PeldeZa.Properties;
using PeldeZa.Devices.Bradalia.Bradalia3mEX.ViewModel.Iec61850;
using BradaliaReport;
using BradaliaReport.UnsignedIntervalsExceptType;


namespace PeldeZa.Devices.Bradalia.Bradalia3mEX
{
    /// <summary>
    /// Adds nothing of its own and passes the V05 report through unchanged.
    /// </summary>
    public class Bradalia3mEXV06Report : Bradalia3mEXV05Report
    {

        #region -- Information about device --



        #endregion

        #region -- Common --





        #endregion
    }
}
