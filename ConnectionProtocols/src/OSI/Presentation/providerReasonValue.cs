/*
 * Reasons a provider can give for rejecting a single presentation context, numbered zero to three.
 */
namespace Connection.Protocols.OSI.Presentation {
	public enum providerReasonValue {
		reasonNotSpecified = 0,
		abstractSyntaxNotSupported = 1,
		proposedTransferSyntaxesNotSupported = 2,
		localLimitOnDcsExceeded = 3
	}
}
