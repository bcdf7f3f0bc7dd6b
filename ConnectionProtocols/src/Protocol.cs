using System;
using System.Collections.Generic;
using Connection.ConnectionServices;
using Connection.Protocols.ProtocolEventArgs;

namespace Connection.Protocols
{
	/// <summary>
	/// Base of every protocol over a link: buffers the bytes the connection service receives, cuts
	/// frames out of them with FindStartPacket and AnalyzePacket, and hands each frame to
	/// PacketReceived. Sending goes to the same service; the last frame sent is kept for ReSend.
	/// </summary>
	public abstract class Protocol
	{
		public IConnectionService connectionService;

		/// <summary>
		/// Raised with each frame cut out of the received bytes, before PacketReceived.
		/// </summary>
		public event EventHandler<ConnectionServiceEventArgs> Received;

		private readonly List<byte> _buffer = new List<byte>();
		private byte[] _lastSent;

		protected Protocol(IConnectionService connectionService)
		{
			SetConnectionService(connectionService);
		}

		/// <summary>
		/// Swaps the link; the received-data and disconnect handlers move to the new service.
		/// </summary>
		public void SetConnectionService(IConnectionService service)
		{
			if (connectionService != null)
			{
				connectionService.EventDataReceived -= OnDataReceived;
				connectionService.EventDisconnected -= OnDisconnected;
			}
			connectionService = service;
			lock (_buffer) _buffer.Clear();
			if (connectionService != null)
			{
				connectionService.EventDataReceived += OnDataReceived;
				connectionService.EventDisconnected += OnDisconnected;
			}
		}

		/// <summary>
		/// Index of the first byte that can start a frame, from index on; data.Length when there is none.
		/// </summary>
		public abstract int FindStartPacket(byte[] data, int index);

		public abstract PacketResult AnalyzePacket(byte[] data);

		protected abstract void PacketReceived(byte[] data);

		public abstract void Stop();

		protected abstract void Disconnected();

		public void LogEvent(LogEventArgs logEventArgs)
		{
			(connectionService as ConnectionService)?.LogEvent(logEventArgs);
		}

		public void LogEvent(LogMessageStatus status, LogMessageType type, string message)
		{
			LogEvent(new LogEventArgs(GetType().Name, status, type, message));
		}

		public void Send(IPacket packet)
		{
			Send(packet.GetBytes());
		}

		public void Send(byte[] data)
		{
			_lastSent = data;
			connectionService.Write(data);
		}

		/// <summary>
		/// Sends the last frame again; nothing when nothing was sent yet.
		/// </summary>
		public void ReSend()
		{
			if (_lastSent != null)
				connectionService.Write(_lastSent);
		}

		public byte[] Read()
		{
			return connectionService.Read();
		}

		private void OnDisconnected(object sender, MessageEventArgs e)
		{
			lock (_buffer) _buffer.Clear();
			Disconnected();
		}

		private void OnDataReceived(object sender, ConnectionServiceEventArgs e)
		{
			if (e?.Data == null || e.Data.Length == 0)
				return;

			var frames = new List<byte[]>();
			lock (_buffer)
			{
				_buffer.AddRange(e.Data);
				CutFrames(frames);
			}

			foreach (var frame in frames)
			{
				Received?.Invoke(this, new ConnectionServiceEventArgs(frame));
				PacketReceived(frame);
			}
		}

		/// <summary>
		/// None or Part: wait for more bytes. Full: the whole buffer is one frame. Over: the first
		/// count bytes are a frame and the rest is cut again. Fail: the start byte is dropped and
		/// the next start searched for. Bytes before a start byte are dropped.
		/// </summary>
		private void CutFrames(List<byte[]> frames)
		{
			while (_buffer.Count > 0)
			{
				var data = _buffer.ToArray();
				int start = FindStartPacket(data, 0);
				if (start > 0)
				{
					_buffer.RemoveRange(0, Math.Min(start, data.Length));
					continue;
				}

				PacketResult result;
				try
				{
					result = AnalyzePacket(data);
				}
				catch (Exception)
				{
					// Too few bytes for the protocol to read its length: wait for more.
					return;
				}

				switch (result.result)
				{
					case AnalyzePacketResult.None:
					case AnalyzePacketResult.Part:
						return;
					case AnalyzePacketResult.Full:
						frames.Add(data);
						_buffer.Clear();
						return;
					case AnalyzePacketResult.Over:
						if (result.count > 0 && result.count < data.Length)
						{
							var frame = new byte[result.count];
							Array.Copy(data, frame, result.count);
							frames.Add(frame);
							_buffer.RemoveRange(0, result.count);
							continue;
						}
						_buffer.RemoveAt(0);
						continue;
					default:
						_buffer.RemoveAt(0);
						continue;
				}
			}
		}
	}
}
