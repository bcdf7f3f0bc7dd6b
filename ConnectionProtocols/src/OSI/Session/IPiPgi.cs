/*
 * Shared shape of session PI and PGI parameters: an identifier and its encoded bytes.
 */
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Session {
	public interface IPiPgi {
		SpduPiPgi identificator { get; }
		List<byte> GetBytes();
	}
}
