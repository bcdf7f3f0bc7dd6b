/*
 * Holds the identity and inventory strings read from one device and combines them into display
 * names. Every string field starts empty. Only Name raises a change notification, so changes to
 * the other values are not pushed to bindings.
 */
using System;
using System.Collections.Generic;

namespace SNMPDiagWPF
{
    public class CommonSNMP : NotifyPropertyChanged
    {
        private string name = string.Empty;
        private string serialNumber = string.Empty;
        private string description = string.Empty;
        private string upOfTime = string.Empty;
        private string contacts = string.Empty;
        private string location = string.Empty;
        private string hardware = string.Empty;
        private string software = string.Empty;
        private string _NetBiosName = string.Empty;

        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            // The text of the all-ones 32-bit value is stored as "n/a". A null value throws here.
            set {  serialNumber = value.Equals(uint.MaxValue.ToString()) ? "n/a" : value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string UpOfTime
        {
            get { return upOfTime; }
            set { upOfTime = value; }
        }

        public string Contacts
        {
            get { return contacts; }
            set { contacts = value; }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public int InterfaceCount
        {
            get;
            set;
        }

        public string Hardware
        {
            get { return hardware; }
            set { hardware = value; }
        }

        public string HardwareShort
        {
            // Drops everything up to and including the first '.', so "a.b.c" gives "b.c". With no
            // dot, IndexOf returns -1 and nothing is removed.
            get { return hardware.Remove(0, hardware.IndexOf('.') + 1); }
        }

        public string Software
        {
            get { return software; }
            set { software = value; }
        }

        public string NetBiosName
        {
            // Trimmed on read. A null value stays null.
            get { return _NetBiosName?.Trim(); }
            set { _NetBiosName = value; }
        }

        public string FullName 
        {
            get 
            {
                // Reads the serialNumber field, so an all-ones serial shows as "n/a".
                return Name + ' ' + serialNumber + ' ' + NetBiosName;
            }
        }

        public string FullNameWithoutBiosNAme
        {
            // Gives the name, " s/n: ", the serial, then the uptime in parentheses.
            get { return Name + " s/n: " + serialNumber + " (" + UpOfTime + ")"; }
        }
    }
}
