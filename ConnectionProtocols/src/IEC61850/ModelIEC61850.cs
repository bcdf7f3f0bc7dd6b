/*
 * Names five request kinds, from the server directory down to data values, and two standard
 * editions.
 */
namespace Connection.Protocols.IEC61850
{
	public enum Iec61850RequestType
	{
		GetServerDirectory,
		GetLogicalDeviceDirectory,
		GetLogicalNodeDirectory,
		GetDataDirectory,
		GetDataValues
	}
	
	public enum Iec61850Edition
	{
		Edition1,
		Edition2
	}

}
