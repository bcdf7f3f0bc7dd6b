/*
 * Report class that adds no members and builds every table exactly as Encs3mEXV03Report does.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;


namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// All regions are empty, so it behaves exactly like Encs3mEXV03Report, including the KeepAlive
    /// rows in the channel socket table.
    /// </summary>
    public class Encs3mEXV04Report : Encs3mEXV03Report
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
