// Stand-in for Microsoft.Office.Interop.Excel._Application, the interop's base of Application:
// here only its Application property, which gives the application itself.
namespace Microsoft.Office.Interop.Excel
{
    public abstract class _Application
    {
        public Application Application => (Application)this;
    }
}
