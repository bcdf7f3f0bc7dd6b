/*
 * Records one error occurrence: when it happened, the last value seen, and optional name and AntID
 * text, with a day-first display date. The constructors set only the date and value, plus the name
 * in the three-argument form. AntID starts empty, and Name and LastValue stay null unless given.
 */
using System;

namespace SNMPDiagWPF
{
    public class LastErrorTime
    {
        private string _AntID = string.Empty;

        public LastErrorTime() { }

        public LastErrorTime(DateTime date, string lastValue)
        {
            Date = date;
            LastValue = lastValue;
        }

        public LastErrorTime(DateTime date, string lastValue, string Name)
        {
            Date = date;
            LastValue = lastValue;
            this.Name = Name;
        }

        public string AntID
        {
            get { return _AntID; }
            set { _AntID = value; }
        }

        public string LastValue { get; set; }
        public DateTime Date { get; set; }
        public string DateString
        {
            // Gives day.month.year with 24-hour time down to seconds.
            get { return Date.ToString("dd.MM.yyyy HH:mm:ss"); }
        }

        public string Name { get; set; }

        public override string ToString()
        {
            // Null parts become empty in the concatenation, leaving only the separating spaces.
            return (AntID + ' ' + Name + ' ' + LastValue);
        }
    }
    
    
}
