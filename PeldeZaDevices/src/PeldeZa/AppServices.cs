/*
 * Static access point to a shared MainViewModel. Init must run before Log is read, since Log reads
 * the stored model. AppVersion returns "?" when there is no entry assembly.
 */
using Belvovex.Common;
using System.Reflection;
namespace PeldeZa
{
  public static class AppServices
  {
    static MainViewModel _viewModel;

    public static PeldeZa.Log.LoggingService Log => _viewModel.Log;
    
    public static string AppVersion => Assembly.GetEntryAssembly() == null
                                     ? "?"
                                     : $"{AssemblyInfo.Version} ({AssemblyInfo.DateTime:dd.MM.yyyy})";

    public static void Init(MainViewModel viewModel)
    {
      _viewModel = viewModel;
    }
  }
}
