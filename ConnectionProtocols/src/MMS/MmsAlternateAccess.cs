/*
 * Keeps a list of alternate-access components and writes them back to back with no enclosing
 * element; Parse reads components from data until it is empty, each component consuming its own
 * bytes.
 */
using System.Collections.Generic;

namespace Connection.Protocols.MMS
{
    /// <summary>AlternateAccess</summary>
    public class MmsAlternateAccess
    {
        public List<MmsAlternateAccessComponent> components { get; set; }
        public MmsAlternateAccess() { }
        public MmsAlternateAccess(List<MmsAlternateAccessComponent> _components)
        {
            components = _components;
        }
        public List<byte> GetBytes()
        {
            List<byte> data = new List<byte>();
            foreach (MmsAlternateAccessComponent a in components)
                data.AddRange(a.GetBytes());
            return data;
        }
        public bool Parse(ref string message, ref List<byte> data)
        {
            string alternateAccessStr = string.Format("{0}->MmsAlternateAccess", message);
            message = alternateAccessStr;

            components = new List<MmsAlternateAccessComponent>();
            // An empty data gives an empty list and true; on failure the list keeps the components
            // parsed so far. The loop ends only if each component's Parse shrinks data.
            while (data.Count > 0)
            {
                // Reset each pass so the path names only the current component, not the ones
                // before it.
                message = alternateAccessStr;
                MmsAlternateAccessComponent component = new MmsAlternateAccessComponent();
                if (!component.Parse(ref message, ref data))
                    return false;
                components.Add(component);
            }
            
            return true;
        }
    }
}
