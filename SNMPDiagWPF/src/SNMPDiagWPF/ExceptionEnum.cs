/*
 * Defines three levels, numbered 0 to 2: Error, Warning and Information.
 */
namespace SNMPDiagWPF {
    public enum ExceptionEnum {
        Error,
        Warning,
        Information,
    }
}
