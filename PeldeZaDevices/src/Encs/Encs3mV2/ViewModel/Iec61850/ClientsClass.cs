/*
 * Holds the client list and the selected client. Until a client is assigned, SelectedClient
 * returns the first entry, or null when the list is empty. Assigning null brings that fallback
 * back, and no notification is raised.
 */
using EnsCommon;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ClientsClass: NotifyPropertyChanged
    {
        private Iec61850Model _model { get; set; }

        public ClientClass _selectedClient = null;
        public ClientClass SelectedClient
        {
            get
            {
                if (_selectedClient != null) return _selectedClient;
                return ListClients.FirstOrDefault();
            }
            set { _selectedClient = value; }
        }
        public ObservableCollection<ClientClass> ListClients { get; set; }

        public ClientsClass(Iec61850Model model)
        {
            ListClients = new ObservableCollection<ClientClass>();
            _model = model;
        }

    }
}
