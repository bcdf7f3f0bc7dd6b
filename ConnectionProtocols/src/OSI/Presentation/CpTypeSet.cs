/*
 * Choices for the contents of a presentation CP message, numbered zero to two.
 */
namespace Connection.Protocols.OSI.Presentation {
    public enum CpTypeSet {
        modeSelector = 0,
        x410ModeParameters = 1,
        normalModeParameters = 2,
    }
}
