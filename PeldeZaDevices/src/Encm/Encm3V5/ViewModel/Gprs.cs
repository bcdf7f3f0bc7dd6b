/*
 * Groups the modem settings into common, ping, modem and command parts. The constructor leaves all
 * four null, so they must be assigned before use.
 */
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Gprs
    {
        #region Properties
        public GprsCommon common { get; set; }

        public GprsPing ping { get; set; }

        public GprsModem modem { get; set; }

        // Команды связи
        public GprsCommands commands { get; set; }

        #endregion
		
		#region Constructor
		public Gprs()
        {
		}
		#endregion Constructor
	} 
}
