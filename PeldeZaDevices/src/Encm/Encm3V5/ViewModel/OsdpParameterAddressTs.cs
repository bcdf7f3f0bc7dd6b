/*
 * Keeps a two-part UID as text "a,b" on top of ParameterAddressTs and normalizes it. The part
 * before the first comma must parse as a byte and the part after it as a ushort, and either
 * becomes 0 if it does not. The constructor's "1,1" and the UID taken by CopySpecific both pass
 * through this normalizing setter.
 */
using System;
using System.Windows;


namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class OsdpParameterAddressTs : ParameterAddressTs
    {
        #region [Private Fields]

        private string _uid;

        #endregion [Private Fields]

        #region [Public Properties]

        public string UID
        {
            get { return _uid; }
            set
            {
                // Parts after the second are dropped. For example, "300,7" gives "0,7" because 300
                // overflows a byte, while "5" and "5,x" both give "5,0".
                var subString = value.Split(new char[] { ',' });
                byte uidAuto = 0;
                ushort uidProsselDomainIndex = 0;

                if (byte.TryParse(subString[0], out uidAuto))
                    _uid = string.Format("{0}", uidAuto);
                else
                    _uid = "0";

                if (subString.Length < 2)
                {
                    _uid += ",0";
                    return;
                }

                if (ushort.TryParse(subString[1], out uidProsselDomainIndex))
                    _uid = string.Format("{0},{1}", _uid, uidProsselDomainIndex);
                else
                    _uid += ",0";
            }
        }

        #endregion [Public Properties]

        #region [Ctor's]

        public OsdpParameterAddressTs(string name, OsdpDevice device, Encm3V5ViewModel ViewModel) : base(name, device, ViewModel)
        {
            UID = "1,1";
        }

        #endregion [Ctor's]

        #region [Public Methods]

        public override void CopySpecific(ParameterAddress parameter)
        {
            var _parameter = (OsdpParameterAddressTs)parameter;
            UID = _parameter.UID;
        }

        #endregion [Public Methods]
    }
}
