using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Loads the GOOSE messages of an IEC 61850 configuration file (CID/ICD) and keeps the one the
    /// subscriber wizard's pages work on.
    /// </summary>
    public class GooseSubscriberFileImporter : NotifyPropertyChanged
    {
        private ObservableCollection<Enip2MCidGoose> _gooses;
        private Enip2MCidGoose _selectedGoose;

        public GooseSubscriberFileImporter()
        {
            Gooses = new ObservableCollection<Enip2MCidGoose>();
        }

        public ObservableCollection<Enip2MCidGoose> Gooses
        {
            get { return _gooses; }
            private set
            {
                _gooses = value;
                OnPropertyChanged(nameof(Gooses));
                OnPropertyChanged(nameof(SelectedGoose));
            }
        }

        /// <summary>
        /// Without an explicit choice the first message is the selected one.
        /// </summary>
        public Enip2MCidGoose SelectedGoose
        {
            get { return _selectedGoose ?? Gooses?.FirstOrDefault(); }
            set
            {
                _selectedGoose = value;
                OnPropertyChanged(nameof(SelectedGoose));
            }
        }

        public string FileName { get; private set; }

        /// <summary>
        /// True when the file gave at least one message; an earlier file's messages are dropped.
        /// </summary>
        public bool TryLoadGooses(string path)
        {
            try
            {
                FileName = Path.GetFileName(path);
                using (var streamReader = File.OpenText(path))
                {
                    Gooses.Clear();
                    _selectedGoose = null;
                    foreach (var goose in new Enip2MCidImporter().LoadGooses(streamReader))
                    {
                        Gooses.Add(goose);
                    }
                    OnPropertyChanged(nameof(Gooses));
                    OnPropertyChanged(nameof(SelectedGoose));
                }
            }
            catch (Exception ex)
            {
                ((MainWindow)Application.Current.MainWindow).LogToFile(ex);
            }
            return Gooses.Count > 0;
        }
    }
}
