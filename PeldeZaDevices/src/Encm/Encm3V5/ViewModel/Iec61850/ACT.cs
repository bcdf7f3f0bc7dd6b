using System;
using Es.Devices.Common.Protocols;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
 
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Protection trip/activation group. Edition 1 shows operTm, while later editions show the
    /// originator and the per-phase operate times instead.
    /// </summary>
    public class ACT : CDC
    {
        public override tCDCEnum cdc
        {
            get
            {
                return tCDCEnum.ACT;
            }
        }

        // Status Information
        public DA_BOOLEAN general { get; set; }
        public DA_BOOLEAN phsA { get; set; }
        public DA_BOOLEAN phsB { get; set; }
        public DA_BOOLEAN phsC { get; set; }
        public DA_BOOLEAN neut { get; set; }

        // Common Data Class Attributes
        // Status Information
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp Timestamp { get; set; }
        public Originator originSrc { get; set; }
        public DA_TimeStamp operTmPhsA { get; set; }
        public DA_TimeStamp operTmPhsB { get; set; }
        public DA_TimeStamp operTmPhsC { get; set; }

        // Configuration, description and extension
        public DA_TimeStamp operTm { get; set; }

        // Descriptions
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        // Ex Attribute Name Definitions for other CDC elements
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
        public DA_VISIBLE_STRING dataNs { get; set; }
 
        public ACT(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public ACT(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        /// <summary>
        /// The isExLN argument is accepted but not read here. Every attribute is built once,
        /// whatever the edition, so switching editions only changes which ones are listed.
        /// </summary>
        public ACT(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Status Information
            general = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "general", true){dchg = true};
            phsA = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsA") { dchg = true };
            phsB = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsB") { dchg = true };
            phsC = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsC") { dchg = true };
            neut = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "neut") { dchg = true };
            
            // Common Data Class Attributes
            // Status Information
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) {qchg = true };
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            originSrc = new Originator(this, TypeFunctionalConstrain.ST, "originSrc");
            operTmPhsA = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsA");
            operTmPhsB = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsB");
            operTmPhsC = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsC");

            // Configuration, description and extension
            operTm = new DA_TimeStamp(this, TypeFunctionalConstrain.CF, "operTm");
            
            // Descriptions
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Ex Attribute Name Definitions for other CDC elements
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must follow all field assignments, since InitNodes adds each field to Nodes.
            Init();
        }
        

        #region BaseNodes
        public override void InitNodes()
        {
            Nodes.Clear();
            // The default branch covers every edition other than Ed101. It adds originSrc and
            // operTmPhsA to operTmPhsC, and it drops operTm.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    // Ex Attribute Name Definitions for other CDC elements
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    dataNs.IsUnAvailable = !IsExData;

                    // Status Information
                    Nodes.Add(general);
                    Nodes.Add(phsA);
                    Nodes.Add(phsB);
                    Nodes.Add(phsC);
                    Nodes.Add(neut);

                    // Common Data Class Attributes
                    // Status Information
                    Nodes.Add(Quality);
                    Nodes.Add(Timestamp);

                    // Configuration, description and extension
                    Nodes.Add(operTm);

                    // Descriptions
                    Nodes.Add(Description);
                    Nodes.Add(DescriptionUnicode);
                    // Ex Attribute Name Definitions for other CDC elements
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    Nodes.Add(dataNs);
                    break;
                default:
                    // Ex Attribute Name Definitions for other CDC elements
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    dataNs.IsUnAvailable = !IsExData;
                    Nodes.Add(general);
                    Nodes.Add(phsA);
                    Nodes.Add(phsB);
                    Nodes.Add(phsC);
                    Nodes.Add(neut);
                    Nodes.Add(Quality);
                    Nodes.Add(Timestamp);
                    Nodes.Add(originSrc);
                    Nodes.Add(operTmPhsA);
                    Nodes.Add(operTmPhsB);
                    Nodes.Add(operTmPhsC);
                    Nodes.Add(Description);
                    Nodes.Add(DescriptionUnicode);
                    // Ex Attribute Name Definitions for other CDC elements
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    Nodes.Add(dataNs);
                    break;
            }
        }
 
        public void Init()
        {
            InitNodes();
        }
 
        /// <summary>
        /// Rebuilds the list so that the edition-specific attributes swap when the edition changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
        #endregion
    }
}
