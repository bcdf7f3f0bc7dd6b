/*
 * A disposable device that connects, disconnects, reports its connected state and raises log
 * events.
 */
using System;
using Connection.Protocols.ProtocolEventArgs;

namespace Connection.Devices
{
	public interface IConnectionDevice : IDisposable
	{
		event EventHandler<LogEventArgs> Log;
		bool IsConnected { get; }

		void Connect();
		void Disconnect();
	}
}
