/*
 * Wraps a terminal protocol as a device connection. Incoming packets are re-raised as ReadPacket
 * events. Connection-service log entries are re-raised as LogEvent stamped with deviceName.
 * Connect applies the main option's settings before the base connection starts. SetConnection
 * expects a USB connection service and keeps that link open.
 */
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Protocols.Terminal;

namespace PeldeZa.Devices.Encs
{
   public class EnkmTerminalController : DeviceConnection
   {
      public string deviceName { get; set; }

      public EnkmTerminalController(TerminalProtocol protocol) : base(protocol)
      {
         // Lambdas forward protocol and connection-service events, so handlers stay attached for
         // the controller's lifetime.
         protocol.Received
            += (o, e) => Received(e);
         protocol.connectionService.Log
            += (o, e) => Log(e);
      }

      public void SetConnection(UsbConnection usb)
      {
         // The cast below throws if the connection service is not a UsbConnectionService, so this
         // method suits USB links only.
         _protocol.connectionService.SetConnectionSettings(usb);
         ((UsbConnectionService)_protocol.connectionService).KeepConnection = true;
      }

      public void Log(LogMessageStatus status, LogMessageType type, string message)
      {
         Log(new LogEventArgs(deviceName, status, type, message));
      }

      public void Log(LogEventArgs eventArgs)
      {
         // The args are rebuilt so every message carries this controller's deviceName, read at
         // each call, instead of the sender's name.
         eventArgs = new LogEventArgs(deviceName, eventArgs.Status, eventArgs.Type, eventArgs.Message);
         LogEvent?.Invoke(null, eventArgs);
      }

      public void SendCommand(byte[] bytes)
      {
         ((TerminalProtocol)_protocol).SendPacket(bytes);
      }

      protected void Received(TerminalEventArgs e)
      {
         ReadPacket?.Invoke(null, new ObjectEventArgs(e.pack));
      }

      protected void DisConnected(MessageEventArgs e)
      {
         StopProtocol(LogMessageStatus.Undefined, LogMessageType.Info, Properties.Localization.FinishProtocol);
      }

      private void StopProtocol(LogMessageStatus status, LogMessageType type, string message)
      {
         Log(status, type, message);
         _protocol.Stop();
         // The protocol stops first, then the link closes unless it should be kept.
         if (!_keepConnection) _protocol.connectionService.Close();
      }

      public override void Connect()
      {
         // Connection settings must be applied before the base connect opens the link.
         deviceMainOption.SetConnection();
         base.Connect();
      }

      public void DisConnect()
      {
         // Closes the link without stopping the protocol, unlike StopProtocol.
         _protocol.connectionService.Close();
      }

      public IConnectionService ConnectionService => _protocol.connectionService;
   }
}
