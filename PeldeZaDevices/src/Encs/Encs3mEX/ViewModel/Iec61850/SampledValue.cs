/*
 * Models an IEC 61850 sampled value data object (cdc SAV) as a tree node with MX, CF, DC and EX
 * attribute children. The constructor creates all twelve attributes, setting qchg on quality and
 * dchg on the configuration values. It then calls Init, which runs InitNodes. InitNodes sets the
 * namespace attributes' availability from the inherited IsExCDC and IsExData, then lists all
 * twelve in a fixed order. The list is the same for every edition, and UpdateEditionCurrentNode
 * does nothing.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;


namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class SampledValue : CDC
    {
        #region properties
        /// <summary>
        /// Always SAV; nothing in this class varies it.
        /// </summary>
        public override tCDCEnum cdc { get { return tCDCEnum.SAV; } }

        public AnalogueValue instMag { get; set; } //MX
        public DA_Quality Quality { get; set; } //MX
        public DA_TimeStamp TimeStamp { get; set; } //MX
        public Unit units { get; set; } //CF

        public ScaledValueConfig ScaledValueConfiguration { get; set; } //CF

        public AnalogueValue Minimum { get; set; } //CF
        public AnalogueValue Maximum { get; set; } //CF
        public DA_VISIBLE_STRING Description { get; set; } //DC
        public DA_UNICODE_STRING DescriptionUnicode { get; set; } //DC
        public DA_VISIBLE_STRING CdcNamespace { get; set; } //EX
        public DA_VISIBLE_STRING cdcName { get; set; } //EX

        public DA_VISIBLE_STRING dataNs { get; set; } //EX

        #endregion

        #region constructors

        public SampledValue(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        { }
        public SampledValue(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        { }
        /// <summary>
        /// Builds every attribute before Init, since InitNodes dereferences each one.
        /// </summary>
        public SampledValue(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // instMag, q and t are MX, while min and max reuse the AnalogueValue type under the CF
            // constraint.
            instMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, "instMag", true);
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true)
            { qchg = true };
            // Unlike q and instMag, t is created without the trailing true argument.
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t");
            units = new Unit(this, TypeFunctionalConstrain.CF, "units")
            { dchg = true };
            ScaledValueConfiguration = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC")
            { dchg = true };
            Minimum = new AnalogueValue(this, TypeFunctionalConstrain.CF, "min")
            { dchg = true };
            Maximum = new AnalogueValue(this, TypeFunctionalConstrain.CF, "max")
            { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");

            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }
        #endregion

        #region methods



        /// <summary>
        /// No Edition check here, so every call yields the same 12 children; only the availability
        /// flags can differ between calls.
        /// </summary>
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing before adding makes the method repeatable without duplicating entries.
            Nodes.Clear();
            Nodes.Add(instMag);
            Nodes.Add(Quality);
            Nodes.Add(TimeStamp);
            Nodes.Add(units);
            Nodes.Add(ScaledValueConfiguration);
            Nodes.Add(Minimum);
            Nodes.Add(Maximum);
            Nodes.Add(Description);
            Nodes.Add(DescriptionUnicode);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        /// <summary>
        /// The only caller of InitNodes in this class, reached from the constructor.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Left empty because the child list does not depend on Edition; so after construction the
        /// namespace availability flags are refreshed only by calling InitNodes directly.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }

        #endregion
    }
}
