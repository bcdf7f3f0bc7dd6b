/*
 * Maps SCL voltage-level XML for XmlSerializer. tValueWithUnit holds a decimal as element text,
 * with unit and multiplier attributes, and tVoltage specialises it. tVoltageLevel extends
 * tEquipmentContainer with a Voltage element and repeated Bay elements. The XmlInclude attributes
 * on the base let the serializer read and write the listed derived types wherever tValueWithUnit
 * is declared, with an xsi:type marking the actual type.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace Bradalia.Common.Iec61850.Scl {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.iec.ch/61850/2003/SCL")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(tDurationInMilliSec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(tDurationInSec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(tBitRateInMbPerSec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(tVoltage))]
    public class tValueWithUnit {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public tSIUnitEnum unit {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public tUnitMultiplierEnum multiplier {
            get;
            set;
        }
        
        /// <summary>
        /// This follows XmlSerializer's Specified pattern. When it is false the multiplier
        /// attribute is left out on write, and on read it is set only when the attribute is
        /// present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool multiplierSpecified {
            get;
            set;
        }
        
        /// <summary>
        /// The number is the element's text content, so a value of 110 with a unit attribute
        /// serialises as that attribute plus the inner text 110.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value {
            get;
            set;
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.iec.ch/61850/2003/SCL")]
    public class tVoltage : tValueWithUnit {
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.iec.ch/61850/2003/SCL")]
    public class tVoltageLevel : tEquipmentContainer {
        /// <summary>
        /// With no attribute this maps to a child element named Voltage, and a null value writes no
        /// element.
        /// </summary>
        public tVoltage Voltage {
            get;
            set;
        }
        
        /// <summary>
        /// Each array entry becomes a sibling Bay element with no wrapping element. A null array
        /// writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Bay")]
        public tBay[] Bay {
            get;
            set;
        }
    }
}
