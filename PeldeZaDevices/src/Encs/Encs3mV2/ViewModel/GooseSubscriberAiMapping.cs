/*
 * AI mapping variant that takes its device external-parameter Type from the first data unit's
 * attribute type. The default value attribute names follow from that Type.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberAiMapping : GooseSubscriberParameterMapping
    {
		public PeldeZa.Devices.Encs.Encs3mV2.Model.IdExternalParameter Type { get; set; }

		protected override void UpdateType()
		{
			// Only FLOAT32 and INT32 set Type, and any other attribute type keeps the previous
			// value. The name notices follow because the default names depend on Type.
			if (DataUnit?.DataAttributeType == "FLOAT32")
				Type = Model.IdExternalParameter.idExtAi_fqt;
			else if (DataUnit?.DataAttributeType == "INT32")
				Type = Model.IdExternalParameter.idExtAi_iqt;

			OnPropertyChanged("Name");
			OnPropertyChanged("ValParameterName");
			OnPropertyChanged("Val2ParameterName");
			OnPropertyChanged("Type");
		}

		/// <summary>
		/// Every Type other than idExtAi_fqt, including idExtAi_iqt, gives "i".
		/// </summary>
		protected override string defaultValParameterName => Type == Model.IdExternalParameter.idExtAi_fqt ? "f" : "i";
		protected override string defaultVal2ParameterName => Type == Model.IdExternalParameter.idExtAi_fqt ? "f" : "i";
	}
}
