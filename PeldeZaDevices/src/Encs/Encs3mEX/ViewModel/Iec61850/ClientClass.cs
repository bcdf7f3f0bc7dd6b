using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
  /// <summary>
  /// Class represents client.
  /// </summary>
  public class ClientClass : NotifyPropertyChanged
  {
    /// <summary>
    /// Reference to model.
    /// </summary>
    protected Encs3mEXViewModel _viewModel;

    /// <summary>
    /// Mms settings.
    /// </summary>
    public MmsClass Mms
    {
      get;
      set;
    }

    /// <summary>
    /// Collection of reports.
    /// </summary>
    public ObservableCollection<ClientReportClass> Reports
    {
      get;
      set;
    }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="viewModel">Refrernce to model.</param>
    /// <summary>
    /// The report the client subscribes to: the first one, created on first use.
    /// </summary>
    public ClientReportClass Report
    {
      get
      {
        if (Reports.Count == 0)
          Reports.Add(new ClientReportClass(_viewModel));
        return Reports[0];
      }
    }

    public ClientClass(Encs3mEXViewModel viewModel)
    {
      // The view model is kept so that reports created in Copy are tied to this client's view
      // model, not the source's.
      _viewModel = viewModel;
      Mms = new MmsClass();
      Reports = new ObservableCollection<ClientReportClass>();
    }

    /// <summary>
    /// Copies settings of a client.
    /// </summary>
    /// <param name="client">Source client.</param>
    public void Copy(ClientClass client)
    {
      Mms.Copy(client.Mms);
      // Clearing first makes Copy replace the report list rather than append to it. Each source
      // report is copied into a new instance, so the two clients share no report objects.
      Reports.Clear();
      foreach (var report in client.Reports)
      {
        var r = new ClientReportClass(_viewModel);
        r.Copy(report);
        Reports.Add(r);
      }
    }
  }

}
