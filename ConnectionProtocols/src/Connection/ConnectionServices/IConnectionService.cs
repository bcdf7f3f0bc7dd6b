/*
 * Contract for a disposable byte transport: it opens, closes, writes and reads raw bytes, takes
 * its settings through SetConnectionSettings, and reports connects, failures, disconnects and
 * received data through events, along with log messages.
 */
using System;
using System.Collections.Generic;
using Connection.Connection;
using Connection.Properties;
using Connection.Protocols;
using Connection.Protocols.ProtocolEventArgs;

namespace Connection.ConnectionServices
{
	public interface IConnectionService: IDisposable
	{
		event EventHandler<MessageEventArgs>			EventConnected;
		event EventHandler<MessageEventArgs>			EventConnectionFailed;
		event EventHandler<MessageEventArgs>			EventDisconnected;
		event EventHandler<ConnectionServiceEventArgs>	EventDataReceived;
		event EventHandler<LogEventArgs>				Log;

		List<IConnectionService> DependServices { get; set; }

		bool IsOpen { get; }
		void Open();
		void Close();
		void Write(byte[] data);
		byte[] Read();
		void SetConnectionSettings(IConnectionSettings connectionSettings);
	}

}
