/*
 * Models a time setting data object that reports TSG as its common data class. For each of the SP,
 * SG and SE constraints it holds a DA_TimeStamp setTm paired with a CalendarTime setCal, plus
 * description and extension-namespace strings, all with this node as parent. The four-argument
 * constructor builds every attribute and then calls Init. Init runs InitNodes, which sets the EX
 * strings' availability from IsExCDC and IsExData and rebuilds Nodes. The shorter constructors
 * pass false for the flags they leave out.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class TimeSettingGroup : CDC
    {
        #region Property

        public override tCDCEnum cdc => tCDCEnum.TSG;

        /// <summary>
        /// Each constraint carries both forms of the setting, a timestamp and a CalendarTime.
        /// Across SP, SG and SE the two share the names setTm and setCal, so only the functional
        /// constraint tells the copies apart.
        /// </summary>
        public DA_TimeStamp SP_setTm { get; set; }
        public CalendarTime SP_setCal { get; set; }
        public DA_TimeStamp SG_setTm { get; set; }
        public CalendarTime SG_setCal { get; set; }
        public DA_TimeStamp SE_setTm { get; set; }
        public CalendarTime SE_setCal { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region Constructors

        public TimeSettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public TimeSettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public TimeSettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Both SP members are created with dchg set; the SG and SE members are not.
            SP_setTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SP, "setTm") { dchg = true };
            SP_setCal = new CalendarTime(this, TypeFunctionalConstrain.SP, "setCal") { dchg = true };
            SG_setTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SG, "setTm") ;
            SG_setCal = new CalendarTime(this, TypeFunctionalConstrain.SG, "setCal") ;
            SE_setTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SE, "setTm") ;
            SE_setCal = new CalendarTime(this, TypeFunctionalConstrain.SE, "setCal") ;
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init must follow all the assignments, since InitNodes reads every property and would
            // hit null otherwise.
            Init();
        }

        #endregion

        #region Init
        public override void InitNodes()
        {
            // cdcNs and cdcName both follow IsExCDC, while dataNs follows IsExData alone.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            
            // Clearing first makes InitNodes repeatable without duplicating children.
            Nodes.Clear();

            // Nodes keeps each constraint's setTm and setCal next to each other: the SP pair
            // first, then SG, then SE, and then the DC and EX strings.
            this.Nodes.Add(SP_setTm);
            this.Nodes.Add(SP_setCal);
            this.Nodes.Add(SG_setTm);
            this.Nodes.Add(SG_setCal);
            this.Nodes.Add(SE_setTm);
            this.Nodes.Add(SE_setCal);
            this.Nodes.Add(Description);
            this.Nodes.Add(UnicodeDescription);
            this.Nodes.Add(cdcNs);
            this.Nodes.Add(cdcName);
            this.Nodes.Add(dataNs);
        }

        public void Init()
        {
            InitNodes();
        }
        #endregion



        #region Service
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}
