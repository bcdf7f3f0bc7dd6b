/*
 * Drives a USB device through a UsbDevice handle, opening it on the path held in a UsbConnection
 * settings object. When the device goes from closed to open, the class raises EventConnected and
 * starts two background threads. One waits for the device to close and reports a disconnect the
 * service did not cause; the other loops reading while the device is open and raises
 * EventDataReceived for each non-empty buffer. Open, read and write failures are logged and close
 * the connection, except for no-argument reads when KeepConnection is set.
 */
using System;
using Connection.Connection;
using Connection.Devices;
using Connection.Properties;
using Connection.Protocols.ProtocolEventArgs;
using Es.IO.Usb;

namespace Connection.ConnectionServices
{
	public class UsbConnectionService : ConnectionService
	{
		#region Private fields

		private System.Threading.Thread ConnectThread;
		private System.Threading.Thread ReadThread;
		/// <summary>
		/// Volatile so the watcher thread sees the value written by DoClose and DoOpen on other
		/// threads; true means the current close came from this service.
		/// </summary>
		private volatile bool _closedByService;

		#endregion

		#region Public events
		
		public override event EventHandler<MessageEventArgs> EventConnected;
		public override event EventHandler<MessageEventArgs> EventConnectionFailed;
		public override event EventHandler<MessageEventArgs> EventDisconnected;
		public override event EventHandler<ConnectionServiceEventArgs> EventDataReceived;

		#endregion

		#region Public properties

		/// <summary>
		/// Consulted only when the no-argument read fails: true leaves the device open, so the read
		/// loop tries again.
		/// </summary>
		public bool KeepConnection { get; set; }

		#endregion
		
		#region Private fields
		
		/// <summary>
		/// Holds the requested path; SetPortProperties copies it to _hid just before each open.
		/// </summary>
		private UsbConnection _connection = new UsbConnection();
		private UsbDevice _hid = new UsbDevice();

		#endregion

		#region Constructors
		public UsbConnectionService()
		{}
		#endregion
		
		#region Public methods
		
		public override bool IsOpen
		{
			get
			{
				return _hid.IsOpen;
			}
		}
		
		public override void Dispose()
		{
			base.Dispose();
			// base.Dispose runs first, then the device handle is released.
			_hid.Dispose();
		}
		
		#endregion

		#region Protected methods
		
		protected override void DoSetConnectionSettings(IConnectionSettings connection)
		{
			// Expects a UsbConnection: any other settings type makes the cast yield null, and
			// reading Path then throws.
			_connection.Path = (connection as UsbConnection).Path;
		}
		
		protected override bool IsConnectionChanged(IConnectionSettings connection)
		{
			// Only the path is compared, so settings that differ in anything else count as
			// unchanged.
			if (_connection.Path != (connection as UsbConnection).Path)
				return true;

			return false;
		}
		
		protected override void DoOpen()
		{
			try
			{
				FreeService();
				// Captured before Open so that events and threads start only on a closed-to-open
				// change; reopening a device that is already open does neither.
				var lastStatus = _hid.IsOpen;

				SetPortProperties();
				_hid.Open();

				if (!lastStatus)
				{
					_closedByService = false;
					if (EventConnected != null)
						EventConnected(null, null);

					// A thread is started only when none is alive, so repeated opens never run two
					// watchers or two readers at once.
					if ((ConnectThread == null) || !ConnectThread.IsAlive)
					{
						ConnectThread = new System.Threading.Thread(UsbConnect);
						ConnectThread.IsBackground = true;
						ConnectThread.Start();
					}

					if ((ReadThread == null) || !ReadThread.IsAlive)
					{
						ReadThread = new System.Threading.Thread(UsbRead);
						ReadThread.IsBackground = true;
						ReadThread.Start();
					}
				}
			}
			catch (Exception ex)
			{
				LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.UnavailableOpenPort + ": " + ex.Message);
				// DoClose marks the close as the service's own and raises EventDisconnected, even
				// when Open failed before the device was open.
				DoClose();
			}
		}
		
		protected override void DoOpenAndWrite(byte[] bytes)
		{
			DoOpen();
			// Writes only if the open succeeded; a failed open has already been logged.
			if (IsOpen)
				Write(bytes);
		}
		
		protected override void DoClose()
		{
			try
			{
				// Set before closing so that when the watcher thread sees IsOpen turn false, it
				// skips its own EventDisconnected.
				_closedByService = true;
				_hid.Close();
				if (EventDisconnected != null)
					EventDisconnected(null, new MessageEventArgs(Localization.ConnectionClose));
			}
			catch (Exception ex)
			{
				LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.UnavailableClosePort + ": " + ex.Message);
			}
		}

		protected override byte[] DoRead(int count)
		{
			try
			{
				return _hid.Read(count);
			}
			catch (Exception ex)
			{
				LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.UnavailableReadData + ": " + ex.Message);
				// Any failure of a counted read closes the connection and returns an empty array
				// rather than null.
				Close();
				return new byte[0];
			}
		}

		protected override byte[] DoRead()
		{
			try
			{
				return _hid.ReadAll();
			}
			catch (Exception ex)
			{
				LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.UnavailableReadData + ": " + ex.Message);
				// The empty array makes UsbRead skip delivery; with KeepConnection set, the device
				// stays open and the loop reads again.
				if (!KeepConnection) Close(); 
				return new byte[0];
			}	
		}
		
		protected override void DoWrite(byte[] bytes)
		{
			try
			{
				_hid.Write(bytes);
			}
			catch (Exception ex)
			{
				LogEvent(LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.UnavailableWriteData + ": " + ex.Message);
				Close();
			}
		}
		
		#endregion
		
		#region Private methods

		/// <summary>
		/// Returns only once the device reports closed, then, unless DoClose already raised it,
		/// raises EventDisconnected with null arguments.
		/// </summary>
		private void UsbConnect()
		{
			do
			{
				// do nothing
			}
			while (_hid.IsOpen);
			
			if (!_closedByService && EventDisconnected != null)
				EventDisconnected(null, null);
		}
		
		private void UsbRead()
		{
			while(_hid.IsOpen)
			{
				// Runs on ReadThread, so EventDataReceived handlers run on that background thread.
				byte[] buf = DoRead();
				if ((buf != null) && (buf.Length > 0)) Received(buf);
			}
		}
		
		#region Port properties
		
		private void SetPortProperties()
		{
			_hid.Path = _connection.Path;
		}

		#endregion


		#endregion

		#region Override methods

		#region Event methods
		/// <summary>
		/// Raised with a null sender, like every event this class raises.
		/// </summary>
		protected void Received(byte[] buf)
		{
			if (EventDataReceived != null)
				EventDataReceived(null, new ConnectionServiceEventArgs(buf));
		}
		#endregion
		#endregion

	}
}
