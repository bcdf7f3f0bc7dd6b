/*
 * Opens the Diagnostic.TestData coordinates as a web map search via the shell, logging and showing
 * any failure to start it.
 */
using System;
using System.Diagnostics;

using System.Windows;
using System.Windows.Controls;


namespace PeldeZa.Devices.Encs.Diagnostic.WpfUserControls
{
    /// <summary>
    /// Логика взаимодействия для EncsGtDiagnosticCommandPanel.xaml
    /// </summary>
    public partial class EncsGtDiagnosticCommandPanel : UserControl
    {
        #region Controls
        public EncsGtDiagnostic Diagnostic
        {
            get;
            set;
        }
        #endregion
        public EncsGtDiagnosticCommandPanel()
        {
            InitializeComponent();
        }

        private void GetGpsMapsClick(object sender, RoutedEventArgs e)
        {
            // Commas become dots because ToString follows the current culture, which may use a
            // decimal comma; %2C joins latitude and longitude.
            Uri uri = new Uri(string.Format("http://maps.yandex.ru/?text={0}%2C{1}", Diagnostic.TestData.Coordinats_latitude.ToString().Replace(',', '.'), Diagnostic.TestData.Coordinats_longitude.ToString().Replace(',', '.')));
            Process pc = new Process();
            pc.StartInfo.FileName = uri.AbsoluteUri;
            // Shell execution hands the URL to the system's default handler.
            pc.StartInfo.UseShellExecute = true;
            try
            {
                pc.Start();
            }
            catch(Exception ex)
            {
                AppServices.Log.Write(ex);
                MessageBox.Show(ex.Message,"Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
