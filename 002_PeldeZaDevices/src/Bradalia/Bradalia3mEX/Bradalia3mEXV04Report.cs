using PeldeZa.Devices.Bradalia.Bradalia3mEX.ViewModel;
using EnsCommon.Report;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Properties;
using PeldeZa.Devices.Bradalia.Bradalia3mEX.ViewModel.Iec61850;
using BradaliaReport;
using BradaliaReport.UnsignedIntervalsExceptType;


namespace PeldeZa.Devices.Bradalia.Bradalia3mEX
{
    /// <summary>
    /// Every region here is empty, so the V03 report behaviour is used unchanged.
    /// </summary>
    public class Bradalia3mEXV04Report : Bradalia3mEXV03Report
    {

        #region -- Information about device --



        #endregion

        #region -- Common --




        #endregion

        #region -- Network --




        #endregion

        #region -- Routing --




        #endregion

        #region -- RSTP --




        #endregion

        #region -- Async ports (COM ports) --




        #endregion

        #region -- Devices --






        #endregion

        #region -- Channels --

        #endregion

        #region -- Addressing --




        #endregion
    }
}
