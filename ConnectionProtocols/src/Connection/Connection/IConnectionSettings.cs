/*
 * Connection settings expose their connection type and can report whether they are valid.
 */
namespace Connection.Connection
{
	public interface IConnectionSettings
	{
		ConnectionType ConnectionType { get; }

		bool IsValid();
	}
}
