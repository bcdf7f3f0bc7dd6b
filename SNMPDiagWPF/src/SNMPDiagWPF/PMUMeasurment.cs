/*
 * Holds one measurement entry as four settable values and derives its validity from the text of
 * two of them.
 */
using System;
using System.Linq;

namespace SNMPDiagWPF
{
    public class PMUMeasurment
    {
        /// <summary>
        /// A new instance has ID 0 and empty strings, so Valid starts true.
        /// </summary>
        private int _tiIndex=0;
        private string _tiParameter = string.Empty;
        private string _tiTime = string.Empty;
        private string _description = string.Empty;
        private bool _Valid = true;

        public int ID { get { return _tiIndex; } set { _tiIndex = value; } }
        public string Parameter { get { return _tiParameter; } set { _tiParameter = value; } }
        public string Time { get { return _tiTime; } set { _tiTime = value; } }
        public string Description { get { return _description; } set { _description = value; } }

        /// <summary>
        /// False when Time or Parameter contains "!"; ID and Description play no part. For example,
        /// Time "12:00!" gives false.
        /// </summary>
        public bool Valid
        {
            get
            {
                // Reads both strings, so it throws if either has been set to null.
                return !(Time.Contains("!") || Parameter.Contains("!"));
            }
        }
    }
}
