using System.Runtime.CompilerServices;

// The tests reach the exception journal (Log), whose members are internal.
[assembly: InternalsVisibleTo("SNMPDiagWPF.Tests")]
