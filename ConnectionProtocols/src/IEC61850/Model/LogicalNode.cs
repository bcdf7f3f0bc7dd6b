/*
 * Models one logical node. Its name is split into prefix, class code and instance number. Data
 * paths or MMS type descriptions are sorted into one functional-constraint object per constraint
 * code, each holding data objects. Both AddData overloads look up or create the constraint object,
 * then look up the data object by name and either pass the rest down to it or create one, choosing
 * its class by which virtual name list contains the name. GetAllData walks the resulting tree back
 * out, starting with the node itself.
 */
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    /// <summary>
    /// In this base class all six name lists are empty, so every data object becomes a plain
    /// DataObject. A derived node overrides the lists so that the names it lists are built as WYE,
    /// DEL, SEQ, HMV, HWYE or HDEL objects.
    /// </summary>
    public class LogicalNode : DataModelNode
    {
        /// <summary>
        /// NameParse takes the first entry whose code occurs anywhere in the name. List order
        /// therefore decides when a name contains more than one code, for instance when the prefix
        /// itself holds one. A class code missing from this list is not recognised at all.
        /// </summary>
        protected List<LogicalNodeClassName> ListLogicalNodeClassName = new List<LogicalNodeClassName>
        {
            new LogicalNodeClassName(LogicalNodeTypeEnum.LPHD, "LPHD"),    //Physical device information
            new LogicalNodeClassName(LogicalNodeTypeEnum.LLN0, "LLN0"),    //Common Logical Node
            new LogicalNodeClassName(LogicalNodeTypeEnum.LCCH, "LCCH"),    //Physical communications channel supervision
            new LogicalNodeClassName(LogicalNodeTypeEnum.LGOS, "LGOS"),    //GOOSE subscription
            new LogicalNodeClassName(LogicalNodeTypeEnum.LSVS, "LSVS"),    //Sampled value subscription
            new LogicalNodeClassName(LogicalNodeTypeEnum.LTIM, "LTIM"),    //Time management
            new LogicalNodeClassName(LogicalNodeTypeEnum.LTMS, "LTMS"),    //Time master supervision
            new LogicalNodeClassName(LogicalNodeTypeEnum.LTRK, "LTRK"),    //Service tracking

            new LogicalNodeClassName(LogicalNodeTypeEnum.PDIF, "PDIF"),    //Differential
            new LogicalNodeClassName(LogicalNodeTypeEnum.PDIR, "PDIR"),    //Directional comparison
            new LogicalNodeClassName(LogicalNodeTypeEnum.PDIS, "PDIS"),    //Distance
            new LogicalNodeClassName(LogicalNodeTypeEnum.PDOP, "PDOP"),    //Directional overpower
            new LogicalNodeClassName(LogicalNodeTypeEnum.PDUP, "PDUP"),    //Directional underpower
            new LogicalNodeClassName(LogicalNodeTypeEnum.PFRC, "PFRC"),    //Rate of change of frequency
            new LogicalNodeClassName(LogicalNodeTypeEnum.PHAR, "PHAR"),    //Harmonic restraint
            new LogicalNodeClassName(LogicalNodeTypeEnum.PHIZ, "PHIZ"),    //Ground detector
            new LogicalNodeClassName(LogicalNodeTypeEnum.PIOC, "PIOC"),    //Instantaneous overcurrent
            new LogicalNodeClassName(LogicalNodeTypeEnum.PMRI, "PMRI"),    //Motor restart inhibition
            new LogicalNodeClassName(LogicalNodeTypeEnum.PMSS, "PMSS"),    //Motor starting time supervision
            new LogicalNodeClassName(LogicalNodeTypeEnum.POPF, "POPF"),    //Over power factor
            new LogicalNodeClassName(LogicalNodeTypeEnum.PPAM, "PPAM"),    //Phase angle measuring
            new LogicalNodeClassName(LogicalNodeTypeEnum.PSCH, "PSCH"),    //Protection scheme
            new LogicalNodeClassName(LogicalNodeTypeEnum.PSDE, "PSDE"),    //Sensitive directional earth fault
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTEF, "PTEF"),    //Transient earth fault
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTOC, "PTOC"),    //Time overcurrent
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTOF, "PTOF"),    //Overfrequency
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTOV, "PTOV"),    //Overvoltage
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTRC, "PTRC"),    //Protection trip conditioning
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTTR, "PTTR"),    //Thermal overload
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTUC, "PTUC"),    //Undercurrent
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTUV, "PTUV"),    //Undervoltage
            new LogicalNodeClassName(LogicalNodeTypeEnum.PUPF, "PUPF"),    //Underpower factor
            new LogicalNodeClassName(LogicalNodeTypeEnum.PTUF, "PTUF"),    //Underfrequency
            new LogicalNodeClassName(LogicalNodeTypeEnum.PVOC, "PVOC"),    //Voltage controlled time overcurrent
            new LogicalNodeClassName(LogicalNodeTypeEnum.PVPH, "PVPH"),    //Volts per Hz
            new LogicalNodeClassName(LogicalNodeTypeEnum.PZSU, "PZSU"),    //Zero speed or underspeed

            new LogicalNodeClassName(LogicalNodeTypeEnum.RDRE, "RDRE"),    //Disturbance recorder function
            new LogicalNodeClassName(LogicalNodeTypeEnum.RADR, "RADR"),    //Disturbance recorder channel analogue
            new LogicalNodeClassName(LogicalNodeTypeEnum.RBDR, "RBDR"),    //Disturbance recorder channel binary
            new LogicalNodeClassName(LogicalNodeTypeEnum.RDRS, "RDRS"),    //Disturbance record handling
            new LogicalNodeClassName(LogicalNodeTypeEnum.RBRF, "RBRF"),    //Breaker failure
            new LogicalNodeClassName(LogicalNodeTypeEnum.RDIR, "RDIR"),    //Directional element
            new LogicalNodeClassName(LogicalNodeTypeEnum.RFLO, "RFLO"),    //Fault locator
            new LogicalNodeClassName(LogicalNodeTypeEnum.RPSB, "RPSB"),    //Power swing detection/blocking
            new LogicalNodeClassName(LogicalNodeTypeEnum.RREC, "RREC"),    //Autoreclosing
            new LogicalNodeClassName(LogicalNodeTypeEnum.RSYN, "RSYN"),    //Synchronism-check or synchronising

            new LogicalNodeClassName(LogicalNodeTypeEnum.CALH, "CALH"),    //Alarm handling
            new LogicalNodeClassName(LogicalNodeTypeEnum.CCGR, "CCGR"),    //Cooling group control
            new LogicalNodeClassName(LogicalNodeTypeEnum.CILO, "CILO"),    //Interlocking
            new LogicalNodeClassName(LogicalNodeTypeEnum.CPOW, "CPOW"),    //Point-on-wave switching
            new LogicalNodeClassName(LogicalNodeTypeEnum.CSWI, "CSWI"),    //Switch controller

            new LogicalNodeClassName(LogicalNodeTypeEnum.GAPC, "GAPC"),    //Generic automatic process control
            new LogicalNodeClassName(LogicalNodeTypeEnum.GGIO, "GGIO"),    //Generic process I/O
            new LogicalNodeClassName(LogicalNodeTypeEnum.GSAL, "GSAL"),    //Generic security application

            new LogicalNodeClassName(LogicalNodeTypeEnum.IARC, "IARC"),    //Archiving
            new LogicalNodeClassName(LogicalNodeTypeEnum.IHMI, "IHMI"),    //Human machine interface
            new LogicalNodeClassName(LogicalNodeTypeEnum.ITCI, "ITCI"),    //Telecontrol interface
            new LogicalNodeClassName(LogicalNodeTypeEnum.ITMI, "ITMI"),    //Telemonitoring interface

            new LogicalNodeClassName(LogicalNodeTypeEnum.ANCR, "ANCR"),    //Neutral current regulator
            new LogicalNodeClassName(LogicalNodeTypeEnum.ARCO, "ARCO"),    //Reactive power control
            new LogicalNodeClassName(LogicalNodeTypeEnum.ATCC, "ATCC"),    //Automatic tap changer controller
            new LogicalNodeClassName(LogicalNodeTypeEnum.AVCO, "AVCO"),    //Voltage control

            new LogicalNodeClassName(LogicalNodeTypeEnum.MDIF, "MDIF"),    //Differential measurements
            new LogicalNodeClassName(LogicalNodeTypeEnum.MHAI, "MHAI"),    //Harmonics or interharmonics
            new LogicalNodeClassName(LogicalNodeTypeEnum.MHAN, "MHAN"),    //Non phase related harmonics or interharmonics
            new LogicalNodeClassName(LogicalNodeTypeEnum.MMTR, "MMTR"),    //Metering
            new LogicalNodeClassName(LogicalNodeTypeEnum.MMXN, "MMXN"),    //Non phase related measurement
            new LogicalNodeClassName(LogicalNodeTypeEnum.MMXU, "MMXU"),    //Measurement
            new LogicalNodeClassName(LogicalNodeTypeEnum.MSQI, "MSQI"),    //Sequence and imbalance
            new LogicalNodeClassName(LogicalNodeTypeEnum.MSTA, "MSTA"),    //Metering statistics

            new LogicalNodeClassName(LogicalNodeTypeEnum.SARC, "SARC"),    //Monitoring and diagnostics for arcs
            new LogicalNodeClassName(LogicalNodeTypeEnum.SIMG, "SIMG"),    //Insulation medium supervision (gas)
            new LogicalNodeClassName(LogicalNodeTypeEnum.SIML, "SIML"),    //Insulation medium supervision (liquid)
            new LogicalNodeClassName(LogicalNodeTypeEnum.SPDC, "SPDC"),    //Monitoring and diagnostics for partial discharges

            new LogicalNodeClassName(LogicalNodeTypeEnum.XCBR, "XCBR"),    //Circuit breaker
            new LogicalNodeClassName(LogicalNodeTypeEnum.XSWI, "XSWI"),    //Circuit switch

            new LogicalNodeClassName(LogicalNodeTypeEnum.TCTR, "TCTR"),    //Current transformer
            new LogicalNodeClassName(LogicalNodeTypeEnum.TVTR, "TVTR"),    //Voltage transformer

            new LogicalNodeClassName(LogicalNodeTypeEnum.YEFN, "YEFN"),    //Earth fault neutraliser (Peterson coil)
            new LogicalNodeClassName(LogicalNodeTypeEnum.YLTC, "YLTC"),    //Tap changer
            new LogicalNodeClassName(LogicalNodeTypeEnum.YPSH, "YPSH"),    //Power shunt
            new LogicalNodeClassName(LogicalNodeTypeEnum.YPTR, "YPTR"),    //Power transformer

            new LogicalNodeClassName(LogicalNodeTypeEnum.ZAXN, "ZAXN"),    //Auxiliary network
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZBAT, "ZBAT"),    //Battery
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZBSH, "ZBSH"),    //Bushing
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZCAB, "ZCAB"),    //Power cable
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZCAP, "ZCAP"),    //Capacitor bank
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZCON, "ZCON"),    //Converter
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZGEN, "ZGEN"),    //Generator
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZGIL, "ZGIL"),    //Gas insulated line
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZLIN, "ZLIN"),    //Power overhead line
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZMOT, "ZMOT"),    //Motor
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZREA, "ZREA"),    //Reactor
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZRRC, "ZRRC"),    //Rotating reactive component
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZSAR, "ZSAR"),    //Surge arrestor
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZTCF, "ZTCF"),    //Thyristor controlled frequency converter
            new LogicalNodeClassName(LogicalNodeTypeEnum.ZTCR, "ZTCR")     //Thyristor controlled reactive component
            
        };

        /// <summary>
        /// Path segments and MMS component names are matched against these codes by exact,
        /// case-sensitive comparison. A code not listed here makes AddData return false.
        /// </summary>
        protected List<LogicalNodeFunctionalConstraint> ListLogicalNodeFunctionalConstraint = new List<LogicalNodeFunctionalConstraint>()
        {
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.ST,"ST"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.MX,"MX"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.CO,"CO"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.SP,"SP"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.SV,"SV"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.CF,"CF"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.DC,"DC"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.SG,"SG"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.SE,"SE"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.EX,"EX"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.BR,"BR"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.RP,"RP"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.LG,"LG"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.GO,"GO"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.GS,"GS"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.MS,"MS"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.US,"US"),
            new LogicalNodeFunctionalConstraint(FunctionalConstraint.XX,"XX")
        };

        /// <summary>
        /// Each getter builds a new empty list on every access. The AddData overloads check the
        /// lists in this order, WYE first and HDEL last, so a name placed in several lists takes
        /// the first.
        /// </summary>
        protected virtual List<string> ListWYE { get { return new List<string>(); } }
        protected virtual List<string> ListDEL { get { return new List<string>(); } }
        protected virtual List<string> ListSEQ { get { return new List<string>(); } }
        protected virtual List<string> ListHMV { get { return new List<string>(); } }
        protected virtual List<string> ListHWYE { get { return new List<string>(); } }
        protected virtual List<string> ListHDEL { get { return new List<string>(); } }

        /// <summary>
        /// Assigning Name runs NameParse, so prefix, class and instance are set before the
        /// constraint list exists.
        /// </summary>
        public LogicalNode(string name)
        {
            Name = name;
            FunctionalConstraintObjects = new List<FunctionalConstraintObject>();
        }

        public override string Name
        {
            get
            {
                // The name is rebuilt rather than stored. "Q0MMXU1" parses to prefix "Q0", MMXU
                // and instance 1, and prints back the same, but "MMXU01" prints as "MMXU1". LLN0
                // gets no instance number. For a new node with no recognised class code, Prefix
                // and ClassName stay null, so the name reads "0".
                return $"{Prefix}{ClassName?.Name}{(ClassName?.Type == LogicalNodeTypeEnum.LLN0 ? "" : InstanceID.ToString())}";
            }
            set
            {
                // Only the parsed parts are kept, so the given text itself is not returned later.
                NameParse(value);
            }
        }

        public string Prefix { get; set; }
        public virtual LogicalNodeClassName ClassName { get; set; }
        public byte InstanceID { get; set; }
        public List<FunctionalConstraintObject> FunctionalConstraintObjects { get; set; }


        /// <summary>
        /// Prefix is the text before the first recognised class code, and the instance is whatever
        /// follows it. "LLN0" gives an empty prefix and an empty tail, which byte.TryParse rejects,
        /// so InstanceID stays 0. A tail that is not a number from 0 to 255, such as "1a", also
        /// leaves InstanceID unchanged. When no code matches, nothing is set.
        /// </summary>
        private void NameParse(string name)
        {
            foreach (var item in ListLogicalNodeClassName)
            {
                if (name.Contains(item.Name))
                {
                    var index = name.IndexOf(item.Name);
                    Prefix = name.Substring(0, index);
                    ClassName = item;

                    var log = name.Substring(index + item.Name.Length);
                    byte instance = 0;
                    if (byte.TryParse(log, out instance))
                    {
                        InstanceID = instance;
                    }
                    // Stopping at the first match keeps a later code in the tail from replacing
                    // the class.
                    break;
                }
            }
        }
        /// <summary>
        /// Takes a path of the form FC$DO$rest. A null path returns false, and an empty one returns
        /// true with no change.
        /// </summary>
        public bool AddData(string data)
        {
            if (data == null) return false;
            if (data.Length == 0) return true;

            List<string> sl = data.Split('$').ToList();
            if (sl.Count == 0) return false;

            string FC = sl[0];
            string DoName = sl.Count > 1 ? sl[1] : string.Empty;
            var lfc = ListLogicalNodeFunctionalConstraint.Where(f => f.Name == FC).ToList();
            // An unknown constraint code rejects the whole path before anything is added.
            if (lfc.Count == 0) return false;

            var fc = lfc.First();

            // A path naming only a constraint adds a new constraint object on each call without
            // looking for an existing one, so passing "ST" twice adds two.
            if (DoName == string.Empty)
            {
                FunctionalConstraintObjects.Add(new FunctionalConstraintObject(this, fc));
                return true;
            }

            // This is the length of "FC$DO", and skipping one more character drops the '$' before
            // the rest. "MX$TotW$mag$f" gives 2 + 1 + 4 = 7, so the rest is data.Substring(8),
            // which is "mag$f". With only two segments the rest is empty.
            int recursiveSkip = FC.Length + 1 + DoName.Length;
            string nextData = sl.Count > 2 ? data.Substring(recursiveSkip == data.Length ? recursiveSkip : recursiveSkip + 1) : string.Empty;

            // Here a constraint object is found by comparing its Name with the code, while the MMS
            // overload compares its FC value.
            var lfco = FunctionalConstraintObjects.Where(n => n.Name == FC).ToList();
            FunctionalConstraintObject fco;
            if (lfco.Count > 0)
            {
                fco = lfco.First();
            }
            else
            {
                fco = new FunctionalConstraintObject(this, fc);
                FunctionalConstraintObjects.Add(fco);
            }

            // An existing data object with this name receives the rest of the path. Otherwise a
            // new one is created from it, typed by the first name list that contains the name, or
            // as a plain DataObject when none does.
            var ldo = fco.DataObjects.Where(d => d.Name == DoName).ToList();
            if (ldo.Count > 0)
            {
                ldo.First().AddData(fc, nextData);
            }
            else
            {
                if (ListWYE.Contains(DoName))
                {
                    fco.DataObjects.Add(new DataObjectWYE(fco, fc, DoName, nextData));
                }
                else if (ListDEL.Contains(DoName))
                {
                    fco.DataObjects.Add(new DataObjectDEL(fco, fc, DoName, nextData));
                }
                else if (ListSEQ.Contains(DoName))
                {
                    fco.DataObjects.Add(new DataObjectSEQ(fco, fc, DoName, nextData));
                }
                else if (ListHMV.Contains(DoName))
                {
                    fco.DataObjects.Add(new DataObjectHMV(fco, fc, DoName, nextData));
                }
                else if (ListHWYE.Contains(DoName))
                {
                    fco.DataObjects.Add(new DataObjectHWYE(fco, fc, DoName, nextData));
                }
                else if (ListHDEL.Contains(DoName))
                {
                    fco.DataObjects.Add(new DataObjectHDEL(fco, fc, DoName, nextData));
                }
                else
                {
                    fco.DataObjects.Add(new DataObject(fco, fc, DoName, nextData));
                }
            }
            return true;
        }
        /// <summary>
        /// Reads a structure whose components are constraint codes. Any other kind of type
        /// description returns true and changes nothing.
        /// </summary>
        public bool AddData(MmsTypeDescription typeDescription)
        {
            if (typeDescription.Type == MmsTypeDescriptionType.structure)
            {
                // Each component name must be a functional constraint code; its own components are
                // the data objects under that constraint.
                foreach (var fcComponent in typeDescription.structure.components)
                {
                    var lfc = ListLogicalNodeFunctionalConstraint.Where(f => f.Name == fcComponent.componentName.Value).ToList();
                    // An unknown constraint code stops at once with false. Constraint objects and
                    // data objects added for earlier components stay in place.
                    if (lfc.Count == 0) return false;

                    var fc = lfc.First();

                    var lfco = FunctionalConstraintObjects.Where(n => n.FC == fc).ToList();
                    FunctionalConstraintObject fco;
                    if (lfco.Count > 0)
                    {
                        fco = lfco.First();
                    }
                    else
                    {
                        fco = new FunctionalConstraintObject(this, fc);
                        FunctionalConstraintObjects.Add(fco);
                    }

                    // Each constraint component is expected to describe a structure itself, and
                    // its components become data objects. They are merged into existing objects by
                    // name, or created using the same list order as the string overload.
                    foreach (var component in fcComponent.componentType.typeDescription.structure.components)
                    {
                        var ldo = fco.DataObjects.Where(d => d.Name == component.componentName.Value).ToList();
                        if (ldo.Count > 0)
                        {
                            // The existing data object merges the component under the same
                            // constraint.
                            ldo.First().AddData(fc, component);
                        }
                        else
                        {
                            if (ListWYE.Contains(component.componentName.Value))
                            {
                                fco.DataObjects.Add(new DataObjectWYE(fco, fc, component));
                            }
                            else if (ListDEL.Contains(component.componentName.Value))
                            {
                                fco.DataObjects.Add(new DataObjectDEL(fco, fc, component));
                            }
                            else if (ListSEQ.Contains(component.componentName.Value))
                            {
                                fco.DataObjects.Add(new DataObjectSEQ(fco, fc, component));
                            }
                            else if (ListHMV.Contains(component.componentName.Value))
                            {
                                fco.DataObjects.Add(new DataObjectHMV(fco, fc, component));
                            }
                            else if (ListHWYE.Contains(component.componentName.Value))
                            {
                                fco.DataObjects.Add(new DataObjectHWYE(fco, fc, component));
                            }
                            else if (ListHDEL.Contains(component.componentName.Value))
                            {
                                fco.DataObjects.Add(new DataObjectHDEL(fco, fc, component));
                            }
                            else
                            {
                                fco.DataObjects.Add(new DataObject(fco, fc, component));
                            }
                        }
                    }
                }
            }
            return true;
        }
        public override LogicalNode GetLogicalNode()
        {
            return this;
        }
        /// <summary>
        /// The data reference is the rebuilt name alone, so it follows Prefix, ClassName and
        /// InstanceID rather than the text first passed in.
        /// </summary>
        public override string GetDataReference()
        {
            return $"{Name}";
        }
        /// <summary>
        /// Flattens the tree depth first: the node comes first, then each constraint object's
        /// entries in the order the objects were added.
        /// </summary>
        public override List<DataModelNode> GetAllData()
        {
            var list = new List<DataModelNode>();
            list.Add(this);
            foreach (var cf in FunctionalConstraintObjects)
            {
                list.AddRange(cf.GetAllData());
            }
            return list;
        }
        /// <summary>
        /// Both response handlers leave the node unchanged.
        /// </summary>
        public override void SetDataType(GetVariableAccessAttributesResponse getVariableAccessAttributesResponse)
        {
        }
        public override void SetDataValue(ReadResponse readResponse)
        {
        }
    }
    /// <summary>
    /// Pairs a class enum value with its four-letter code. NameParse searches names for the code,
    /// and the Name getter prints it.
    /// </summary>
    public class LogicalNodeClassName
    {
        public LogicalNodeTypeEnum Type { get; set; }
        public string Name { get; set; }
        public LogicalNodeClassName(LogicalNodeTypeEnum type, string name)
        {
            Type = type;
            Name = name;
        }
    }
    /// <summary>
    /// Pairs a functional-constraint enum value with its two-letter code, which both AddData
    /// overloads compare with path segments and MMS component names.
    /// </summary>
    public class LogicalNodeFunctionalConstraint
    {
        public FunctionalConstraint FC { get; set; }
        public string Name { get; set; }
        public LogicalNodeFunctionalConstraint(FunctionalConstraint fc, string name)
        {
            FC = fc;
            Name = name;
        }
    }
}
