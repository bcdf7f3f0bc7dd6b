/*
 * Shows NTP diagnostic fields from an injected NtpController and keeps polling while a toggle is
 * on. A click sends a request and flips diagnosticActive. Each NtpEvent from the controller then
 * fills the view model from V4 packets. Depending on the flag, it then either sends the next
 * request or disconnects. The view model is created here and becomes the DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Connection.Protocols.NTP;

namespace PeldeZa.Devices.Bkv.Diagnostic.WpfUserControls
{
    /// <summary>
    /// Логика взаимодействия для BkvDiagnosticPanel.xaml
    /// </summary>
    public partial class BkvDiagnosticPanel : UserControl
    {
        NtpController _bkv { get; set; }
        DiagnosticVIewModel _vm { get; set; }
        bool diagnosticActive { get; set; }
        System.Timers.Timer DiagnosticTimer = new System.Timers.Timer(10);

        public BkvDiagnosticPanel(NtpController bkv)
        {
            InitializeComponent();

            _bkv = bkv;
            // Both handlers run on every NtpEvent in subscription order, so the view model is
            // filled from a reply before the next request or the disconnect happens.
            _bkv.NtpEvent += (o, e) => NtpEvent(e);
            _bkv.NtpEvent += (o, e) => OnNtpDiagnosticSuccess();
            
            _vm = new DiagnosticVIewModel();
            DataContext = _vm;
        }

        private void GetDiagnosticDataClick(object sender, RoutedEventArgs e)
        {
            _bkv.SendRequest();
            // A request is sent even when this click turns polling off; its reply reaches
            // OnNtpDiagnosticSuccess with the flag false and ends in Disconnect.
            diagnosticActive = !diagnosticActive;
            RequestToggleButton.IsChecked = diagnosticActive;
        }

        public void OnNtpDiagnosticSuccess()
        {
            if (diagnosticActive)
            {
                // Invoke runs SendRequest on the UI thread at Background priority and blocks the
                // event's thread until it has run.
                Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                  {
                      _bkv.SendRequest();
                  }));
            }
            else
            {
                _bkv.Disconnect();
            }
        }

        private void NtpEvent(NtpEventArgs e)
        {
            var ntp = e.ntpPacket;

            // Packets of other versions update nothing here, though the second handler still
            // reacts to their event.
            if (ntp.VN == NtpVersion.V4)
                NtpV4PacketReceive((NtpV4Packet)ntp);
        }

        private void NtpV4PacketReceive(NtpV4Packet packet)
        {
            _vm.LI = packet.LIDescription;
            _vm.VN = packet.VNDescription;
            _vm.Mode = packet.ModeDescription;
            _vm.Stratum = packet.StratumDescription;
            _vm.Pool = packet.PoolDescription;
            _vm.Precision = packet.PrecisionDescription;
            _vm.RootDelay = packet.RootDelayDescription;
            _vm.RootDispersion = packet.RootDispersionDescription;
            _vm.ReferenceIdentifier = packet.ReferenceIdentifierDescription;
            _vm.ReferenceTimestamp = packet.ReferenceTimestampDescription;
            _vm.OriginateTimestamp = packet.OriginateTimestampDescription;
            _vm.ReceiveTimestamp = packet.ReceiveTimestampDescription;
            _vm.TransmitTimestamp = packet.TransmitTimestampDescription;
        }
    }
}
