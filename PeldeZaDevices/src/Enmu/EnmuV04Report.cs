/*
 * Declares the V04 report, which adds nothing to EnmuV03Report and so produces the same output.
 */
using BrateDex;
using Excel = Microsoft.Office.Interop.Excel;
using PeldeZa.Devices.Enmu.ViewModel;
using FontWeights = System.Windows.FontWeights;
using Run = System.Windows.Documents.Run;
using Marshal = System.Runtime.InteropServices.Marshal;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuV04Report : EnmuV03Report
    {
      
    }
}
