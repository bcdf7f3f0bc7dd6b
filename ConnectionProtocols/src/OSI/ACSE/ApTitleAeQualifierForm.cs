/*
 * Selects one of two forms for AP title and AE qualifier values, numbered from zero.
 */
namespace Connection.Protocols.OSI.ACSE {
	public enum ApTitleAeQualifierForm {
		Form1 = 0,
        Form2 = 1,
	}
}
