/*
 * Plain data holder for a filter entry: an index, a description that starts empty, and a long
 * error value.
 */
namespace SNMPDiagWPF
{
    public class PMUFilter
    {
        private int _FilterIndex = 0;
        private long _ErrorFilter = 0;
        public int FilterIndex { get { return _FilterIndex; } set { _FilterIndex = value; } }
        public string FilterDescription { get; set; } = string.Empty;
        public long ErrorFilter { get { return _ErrorFilter; } set { _ErrorFilter = value; } }
    }
}
