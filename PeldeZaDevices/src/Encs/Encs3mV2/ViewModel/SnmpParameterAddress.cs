/*
 * Holds an SNMP parameter address as an OID string. The Oid setter normalizes input through
 * SnmpOid_ValidationVisibleString and ignores any value with more than 16 dot-separated parts,
 * keeping the previous OID and raising no notification.
 */
using PeldeZa.Encs.Common;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SnmpParameterAddress : ParameterAddress
    {
        string _Oid = "0";
        public SnmpParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encs3mV2ViewModel ViewModel) : base(name, parameterType, device, ViewModel) 
        {
        }
        public string Oid
        {
            get
            {
                return _Oid;
            }
            set
            {
                string oidStr = SnmpOid_ValidationVisibleString(value);
                // Counts the parts after splitting on dots, including an empty part from a leading
                // or trailing dot. A value with 17 or more parts is ignored.
                uint nonNullCount = (uint)oidStr.Split('.').Length;
                if (nonNullCount > 16) { return; }
                _Oid = oidStr;
                OnPropertyChanged("Oid");
            }
        }
        public static string SnmpOid_ValidationVisibleString(string s)
        {
            // Null becomes empty, so the result is an empty string, which the setter accepts as
            // one part.
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Keeps only digits and dots, then turns every run of dots into a single dot.
            // "1..3.x6" becomes "1.3.6", and a leading dot is kept as one dot.
            s = Regex.Replace(s, "[^0-9.]", "",
                              RegexOptions.None);
            s = s.Replace('.', ' ');
            s = Regex.Replace(s, "\\s+", ".",
                              RegexOptions.None);
            return s;
        }
    }
}
