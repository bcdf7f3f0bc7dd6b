using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
  /// <summary>
  /// List of clients.
  /// </summary>
  public class ClientsClass : NotifyPropertyChanged
  {
		public ClientClass _selectedClient;

    /// <summary>
    /// Reference to IED model.
    /// </summary>
    private Iec61850Model _model
    {
      get;
      set;
    }
    /// <summary>
    /// Currently selected client.
    /// </summary>
    public ClientClass SelectedClient
    {
      get
      {
          // With nothing selected, the getter returns the first client, or null when ListClients
          // is empty. Assigning null restores that fallback.
          if (_selectedClient != null)
          {
              return _selectedClient;
          }
          else
          {
              return ListClients.FirstOrDefault();
          }
      }
      set
      {
          _selectedClient = value;
      }
    }

    /// <summary>
    /// Collection of clients.
    /// </summary>
    public ObservableCollection<ClientClass> ListClients
    {
      get;
      set;
    }
    /// <summary>
    /// Constructor.
    /// </summary>
    public ClientsClass(Iec61850Model model)
    {
      // The list starts empty, so SelectedClient is null until a client is added.
      ListClients = new ObservableCollection<ClientClass>();
      _model = model;
    }
  }
}
