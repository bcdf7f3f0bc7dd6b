/*
 * Bundles an ID and a NetBIOS name with a LastErrorTime. The constructor replaces the default
 * LastErrorTime with the one passed in.
 */
namespace SNMPDiagWPF
{
    public class EventClass
    {
        public int ID;
        public string NetBiosName = string.Empty;
        public LastErrorTime Error = new LastErrorTime();

        public EventClass(int ID, string NBN, LastErrorTime error) 
        {
            this.ID = ID;
            NetBiosName = NBN;
            Error = error;
        }
    }
}
