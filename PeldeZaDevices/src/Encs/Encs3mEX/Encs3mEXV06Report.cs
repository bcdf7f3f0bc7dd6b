/*
 * Report class that adds no members and builds every table exactly as Encs3mEXV05Report does.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;


namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Only empty regions, so the report layout is unchanged from Encs3mEXV05Report.
    /// </summary>
    public class Encs3mEXV06Report : Encs3mEXV05Report
    {

        #region -- Information about device --



        #endregion

        #region -- Common --





        #endregion
    }
}
