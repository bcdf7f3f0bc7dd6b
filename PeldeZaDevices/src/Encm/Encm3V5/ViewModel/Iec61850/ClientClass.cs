/*
 * Keeps one client's MMS settings and its report list, and copies both from another client; Report
 * creates a first report on demand when the list is empty.
 */
using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class ClientClass : NotifyPropertyChanged
    {
        /// <summary>
        /// Given to every report this class creates, so copied and on-demand reports use the same
        /// view model.
        /// </summary>
        protected Encm3V5ViewModel _viewModel;

        public MmsClass Mms { get; set; }

        public ObservableCollection<ClientReportClass> Reports { get; set; }

        /// <summary>
        /// Отчет, на который подписан клиент (первый; создается при первом обращении)
        /// </summary>
        public ClientReportClass Report
        {
            get
            {
                // Reading Report on an empty list adds an item, so a plain getter call changes
                // Reports and raises its CollectionChanged event.
                if (Reports.Count == 0)
                    Reports.Add(new ClientReportClass(_viewModel));
                return Reports[0];
            }
        }

        public ClientClass(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;

            Mms = new MmsClass();
            Reports = new ObservableCollection<ClientReportClass>();
        }

        /// <summary>
        /// Copies of the client's structure
        /// </summary>
        /// <param name="client">Copied client structure</param>
        public void Copy(ClientClass client)
        {
            //copy Mms
            Mms.Copy(client.Mms);

            //copy reports
            Reports.Clear();
            // Each source report is copied into a new instance, so the two clients never share
            // report objects.
            foreach (ClientReportClass item in client.Reports)
            {
                var report = new ClientReportClass(_viewModel);
                report.Copy(item);
                Reports.Add(report);
            }
        }
    }
}
