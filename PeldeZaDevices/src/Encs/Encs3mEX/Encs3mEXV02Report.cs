/*
 * Report class that adds no members of its own and inherits all report-building behaviour from
 * Encs3mEXV01Report unchanged.
 */
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Every region is empty, so each table comes out exactly as the base report builds it.
    /// </summary>
    public class Encs3mEXV02Report : Encs3mEXV01Report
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
