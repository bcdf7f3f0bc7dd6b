/*
 * Keeps an observable list of ClientClass items for binding, plus a selection that falls back to
 * the list's first entry.
 */
#region Using Directives

using System.Collections.ObjectModel;
using System.Linq;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class ClientsClass : NotifyPropertyChanged
    {
        #region Construction
        private Iec61850Model _model { get; set; }
        public ClientsClass(Iec61850Model model)
        {
            ListClients = new ObservableCollection<ClientClass>();
            _model = model;
        }
        #endregion Construction

        #region Clients
        public ObservableCollection<ClientClass> ListClients { get; set; }

        public ClientClass _selectedClient;
        public ClientClass SelectedClient
        {
            get
            {
                // Until a client is set, this yields the first entry, or null on an empty list;
                // setting null brings the fallback back, and the setter raises no PropertyChanged.
                return _selectedClient ?? ListClients.FirstOrDefault();
            }
            set { _selectedClient = value; }
        }
        #endregion Clients


    }
}
