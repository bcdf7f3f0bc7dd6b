/*
 * Gives a device parameter an SNMP OID string with at most 16 numeric components, cleaned on every
 * assignment.
 */
using EnsCommon;
using System.Text.RegularExpressions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SnmpParameterAddress : ParameterAddress
    {
        public SnmpParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encm3V5ViewModel ViewModel) : base(name, parameterType, device, ViewModel)
        {
        }

        private string _Oid = "0";
        public string Oid
        {
            get => _Oid;
            set
            {
                // An input that would give more than 16 dot-separated parts is ignored, so the
                // previous OID stays and no notification is raised.
                var newValue = SnmpOid_ValidationVisibleString(value);
                var oids = newValue.Split('.');
                if (oids.Length > 16)
                    return;
                _Oid = newValue;
                OnPropertyChanged("Oid");
            }
        }

        /// <summary>
        /// Removes everything except digits and dots, then turns each run of dots into a single
        /// dot: "1..3.a6" becomes "1.3.6". A null input yields an empty string.
        /// </summary>
        public static string SnmpOid_ValidationVisibleString(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;

            s = Regex.Replace(s, "[^0-9.]", "");
            s = s.Replace('.', ' ');
            s = Regex.Replace(s, @"\s+", ".");

            return s;
        }
    }
}
