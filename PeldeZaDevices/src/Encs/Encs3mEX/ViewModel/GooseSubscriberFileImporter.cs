using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Reads the GOOSE control blocks of an IED description (CID) for the GOOSE subscriber
    /// wizard; the user picks the one to subscribe to.
    /// </summary>
    public class GooseSubscriberFileImporter : NotifyPropertyChanged
    {
        private Enip2MCidGoose _selectedGoose;

        public GooseSubscriberFileImporter()
        {
            Gooses = new ObservableCollection<Enip2MCidGoose>();
        }

        public ObservableCollection<Enip2MCidGoose> Gooses { get; }

        /// <summary>
        /// The chosen control block; the first one until the user chooses.
        /// </summary>
        public Enip2MCidGoose SelectedGoose
        {
            get { return _selectedGoose ?? Gooses.FirstOrDefault(); }
            set
            {
                _selectedGoose = value;
                OnPropertyChanged(nameof(SelectedGoose));
            }
        }

        public string FileName { get; private set; }

        /// <summary>
        /// Loads the control blocks of the file; false when it has none or can't be read.
        /// </summary>
        public bool TryLoadGooses(string path)
        {
            try
            {
                FileName = Path.GetFileName(path);
                Gooses.Clear();
                _selectedGoose = null;
                using (var reader = File.OpenText(path))
                {
                    foreach (var goose in new Enip2MCidImporter().LoadGooses(reader))
                        Gooses.Add(goose);
                }
            }
            catch (Exception ex)
            {
                ((MainWindow)Application.Current.MainWindow).LogToFile(ex);
            }
            OnPropertyChanged(nameof(Gooses));
            OnPropertyChanged(nameof(SelectedGoose));
            return Gooses.Count > 0;
        }
    }
}
