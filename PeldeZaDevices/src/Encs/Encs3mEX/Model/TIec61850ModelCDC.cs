using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    #region --------------------- [DataClass] TIec61850ModelCDC_INS_Settings  ---------------------
    [DataContract]
    public class TIec61850ModelCDC_INS_Settings : TIec61850ModelCDC_NodeDO
    {
        // ------------------ CDC-Status Info (ST) -------------------------
        /// <summary>
        /// Тип: INT32 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        /// <summary>
        /// Тип: Quality <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }

        /// <summary>
        /// Тип: TimeStamp <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }

        // ------------------ CDC-Substitution (SV) ------------------------
        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        /// <summary>
        /// Тип: INT32 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA subVal { get; set; }

        /// <summary>
        /// Тип: Quality <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA subID { get; set; }

        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA BlockingEnabled { get; set; }

        // ------------------ CDC-Анализируемая величина (MV) -------------------
        /// <summary>
        /// Тип: Unit <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        // ------------------ CDC-Descriptions (DC) ------------------------
        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA Description { get; set; }

        /// <summary>
        /// Тип: UNICODE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Builds an integer status data object. Every attribute is created first, and then the
        /// selected edition decides which of them go into Nodes. Nodes follows the order of the Add
        /// calls, so reordering them changes the attribute order of the object.
        /// </summary>
        public TIec61850ModelCDC_INS_Settings(Encs3mEXModel model) : base()
        {
            // ------------------ CDC-Status Info (ST) -------------------------
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            // q carries no DataType in this initializer, so it keeps whatever default
            // TIec61850ModelCDC_NodeDA gives it. The same holds for t, subQ, frTm, strTm and tOpOk
            // in the other classes.
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            // ------------------ CDC-Substitution (SV) ------------------------
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // subVal is INT32 here to match stVal of this class. In the SPC class both are BOOLEAN
            // instead.
            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // ------------------ CDC-Descriptions (DC) ------------------------
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // dU is the only UNICODE_STRING attribute in each class, and the other description
            // attributes are VISIBLE_STRING.
            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // ------------------ CDC-Substitution (SV) ------------------------
            BlockingEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // ------------------ CDC-Анализируемая величина (MV) -------------------
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };

            // A null Standart counts as Edition 1, and every edition other than edition_1 takes
            // the Edition 2 list below. A new edition code therefore gets the Edition 2 attributes
            // unless this test is changed. model and model.Iec61850 must be non-null, because both
            // are read here without a check.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                #region ----- Edition 1.0 -----
                // The Edition 1 list has twelve attributes: status, substitution and descriptions,
                // with no blkEna and no units.
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
                #endregion ---------------
            }
            else // == Edition 2.1 Or Edition 2.0
            {
                #region ----- Edition 2.0 -----
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                // Edition 2 places blkEna and units between the substitution group and the
                // descriptions. Edition 1 leaves both out and goes straight from subID to d.
                Nodes.Add(BlockingEnabled);
                // ------------------ CDC-Анализируемая величина (MV) -------------------
                Nodes.Add(units);
                // ------------------ CDC-Descriptions (DC) ------------------------
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
                #endregion ---------------
            }
        }
    }
    #endregion ------------------------------------------------
    #region --------------------- [DataClass] TIec61850ModelCDC_LPL_Settings  ---------------------
    [DataContract]
    public class TIec61850ModelCDC_LPL_Settings : TIec61850ModelCDC_NodeDO
    {
        // ------------------ CDC-LN Name Plate (NP) -----------------------
        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA vendor { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA SoftwareRevision { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA Description { get; set; }

        /// <summary>
        /// Тип: UNICODE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA configRev { get; set; }

        /// <summary>
        /// Тип: INT32 <br/>
        /// Версия МЭК61850: Edition 2 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA paramRev { get; set; }

        /// <summary>
        /// Тип: INT32 <br/>
        /// Версия МЭК61850: Edition 2 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA valRev { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA LogicalDeviceNamespace { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA LogicalNodeNamespace { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Builds the logical node nameplate. paramRev and valRev are created for every edition,
        /// but only the Edition 2 branch adds them to Nodes, directly after configRev.
        /// </summary>
        public TIec61850ModelCDC_LPL_Settings(Encs3mEXModel model) : base()
        {
            // ------------------ CDC-LN Name Plate (NP) -----------------------
            this.vendor = new TIec61850ModelCDC_NodeDA() { Name = "vendor", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // swRev, vendor, configRev, ldNs and lnNs are all created as VISIBLE_STRING. The size
            // that the summaries give for them is not set here.
            this.SoftwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "swRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            this.configRev = new TIec61850ModelCDC_NodeDA() { Name = "configRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.LogicalDeviceNamespace = new TIec61850ModelCDC_NodeDA() { Name = "ldNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.LogicalNodeNamespace = new TIec61850ModelCDC_NodeDA() { Name = "lnNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.paramRev = new TIec61850ModelCDC_NodeDA() { Name = "paramRev", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            this.valRev = new TIec61850ModelCDC_NodeDA() { Name = "valRev", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };

            // Same edition rule as in the INS class: a null Standart or edition_1 gives the
            // Edition 1 list, and any other value gives the Edition 2 list. model and
            // model.Iec61850 must not be null.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                #region ----- Edition 1.0 -----
                // The Edition 1 nameplate list has vendor, swRev, d, dU, configRev, ldNs, lnNs,
                // cdcNs, cdcName and dataNs, in that order.
                this.Nodes.Add(vendor);
                this.Nodes.Add(SoftwareRevision);
                this.Nodes.Add(Description);
                this.Nodes.Add(DescriptionUnicode);
                this.Nodes.Add(configRev);
                this.Nodes.Add(LogicalDeviceNamespace);
                this.Nodes.Add(LogicalNodeNamespace);
                this.Nodes.Add(CdcNamespace);
                this.Nodes.Add(cdcName);
                this.Nodes.Add(dataNs);
                #endregion ---------------
            }
            else // == Edition 2.1 Or Edition 2.0
            {
                #region ----- Edition 2.0 -----
                this.Nodes.Add(vendor); // vendor
                this.Nodes.Add(SoftwareRevision);  // swRev
                this.Nodes.Add(Description);
                this.Nodes.Add(DescriptionUnicode);
                // ------------------ CDC-LN Name Plate (NP) -----------------------
                this.Nodes.Add(configRev);
                // paramRev and valRev appear only in the Edition 2 list. Edition 1 has ten
                // attributes and Edition 2 has twelve.
                this.Nodes.Add(paramRev);
                this.Nodes.Add(valRev);
                this.Nodes.Add(LogicalDeviceNamespace);
                this.Nodes.Add(LogicalNodeNamespace);
                this.Nodes.Add(CdcNamespace);
                this.Nodes.Add(cdcName);
                this.Nodes.Add(dataNs);
                #endregion ---------------
            }
        }
    }
    #endregion ------------------------------------------------
    #region --------------------- [DataClass] TIec61850ModelCDC_SPC_Settings  ---------------------
    /// <summary>
    /// Only ValueIndex, Value2Index and TimeConfirmed carry [DataMember], so they are the only
    /// members this data contract writes. The attribute objects below are built by the constructor
    /// and are not part of the contract.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_SPC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// ValueIndex is a UInt16, so it holds values from 0 to 65535. The same range applies to
        /// Value2Index.
        /// </summary>
        [DataMember]
        public UInt16 ValueIndex { get; set; }

        [DataMember]
        public UInt16 Value2Index { get; set; }

        /// <summary>
        /// TimeConfirmed is a UInt32, so it holds values from 0 to 4294967295. No unit is given for
        /// it here.
        /// </summary>
        [DataMember]
        public UInt32 TimeConfirmed { get; set; }

        // ------------------ CDC-Controllable Single Point (CO) -----------
        /// <summary>
        /// Тип: ORIGINATOR <br/>
        /// Версия МЭК61850: Edition 2 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }

        /// <summary>
        /// Тип: INT8U <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        // ------------------ CDC-Status Info (ST) -------------------------
        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        /// <summary>
        /// Тип: Quality <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }

        /// <summary>
        /// Тип: TimeStamp <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }

        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Версия МЭК61850: Edition 2 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA OperationReceived { get; set; }

        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Версия МЭК61850: Edition 2 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA OperationOk { get; set; }

        /// <summary>
        /// Тип: TimeStamp <br/>
        /// Версия МЭК61850: Edition 2 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA OperationOkTimestamp { get; set; }

        // ------------------ CDC-Substitution (SV) ------------------------
        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA subVal { get; set; }

        /// <summary>
        /// Тип: Quality <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA subID { get; set; }

        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Версия МЭК61850: Edition 2 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA BlockingEnabled { get; set; }

        /// <summary>
        /// Тип: PulseConfig <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_PulseConfig_Settings pulseConfig { get; set; }

        /// <summary>
        /// Тип: ENUMERATED <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        /// <summary>
        /// Тип: INT32U <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        /// <summary>
        /// Тип: ENUMERATED <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        /// <summary>
        /// Тип: INT32U <br/>
        /// Версия МЭК61850: Edition 2.1 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        // ------------------ CDC-Descriptions (DC) ------------------------
        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA Description { get; set; }

        /// <summary>
        /// Тип: UNICODE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Builds a controllable single point. All attributes are created for every edition.
        /// origin, opRcvd, opOk, tOpOk, blkEna and operTimeout are added to Nodes only in the
        /// Edition 2 branch.
        /// </summary>
        public TIec61850ModelCDC_SPC_Settings(Encs3mEXModel model) : base()
        {
            // ------------------ CDC-Controllable Single Point (CO) -----------
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            // ctlNum is INT8U and is added in both editions. In Edition 2 it follows origin, and
            // in Edition 1 it is the first attribute.
            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            // ------------------ CDC-Status Info (ST) -------------------------
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // ------------------ CDC-Substitution (SV) ------------------------
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // subVal is BOOLEAN so that it matches stVal of this class. A substituted value has
            // the same type as the status it replaces.
            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // ------------------ CDC-Pulse configuration (PC) -----------------
            pulseConfig = new TIec61850ModelCDC_PulseConfig_Settings(model) { Name = "pulseConfig" };
            // ------------------ CDC-Controllable Single Point (CO) -----------
            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // ------------------ CDC-Descriptions (DC) ------------------------
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // --------------------- Edition 2 ---------------------
            OperationReceived = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            OperationOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // tOpOk carries no DataType in this initializer, unlike opRcvd and opOk.
            OperationOkTimestamp = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };
            // ------------------ CDC-Substitution (SV) ------------------------
            BlockingEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // ------------------ CDC-Controllable Single Point (CO) -----------
            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            // Same edition rule as the other classes: a null Standart or edition_1 selects Edition
            // 1, and anything else selects Edition 2. This covers Edition 2.1 as well, so
            // operTimeout appears for 2.0 and 2.1 alike.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                #region ----- Edition 1.0 -----
                #region ------------ CDC-Controllable Single Point (CO) ------------
                // ------------------ CDC-Controllable Single Point (CO) -----------
                Nodes.Add(ctlNum);
                #endregion
                #region ------------ CDC-Status Info (ST) --------------
                // ------------------ CDC-Status Info (ST) -------------------------
                Nodes.Add(stVal);
                // In Edition 1 the status group ends at stSeld. In Edition 2 three more operation
                // attributes follow it.
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(stSeld);
                #endregion
                #region ------------ CDC-Substitution (SV) -------------
                // ------------------ CDC-Substitution (SV) ------------------------
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                #endregion
                #region ------------ CDC-Pulse configuration (PC) ------
                // ------------------ CDC-Pulse configuration (PC) -----------------
                Nodes.Add(pulseConfig);
                #endregion
                #region ------------ CDC-Controllable Single Point (CO) ------------
                // ------------------ CDC-Controllable Single Point (CO) -----------
                Nodes.Add(ctlModel);
                // In both editions the control settings come in the order ctlModel, sboTimeout,
                // sboClass, after pulseConfig.
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                #endregion
                #region ------------ CDC-Descriptions (DC) -------------
                // ------------------ CDC-Descriptions (DC) ------------------------
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
                #endregion
                #endregion ---------------
            }
            else // == Edition 2.1 Or Edition 2.0
            {
                #region ----- Edition 2.0 -----
                #region ------------ CDC-Controllable Single Point (CO) ------------
                // ------------------ CDC-Controllable Single Point (CO) -----------
                Nodes.Add(origin);
                // In Edition 2 origin comes first and ctlNum second. Edition 1 leaves origin out
                // entirely.
                Nodes.Add(ctlNum);
                #endregion
                #region ------------ CDC-Status Info (ST) --------------
                // ------------------ CDC-Status Info (ST) -------------------------
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(stSeld);
                // opRcvd, opOk and tOpOk are added right after stSeld and only in Edition 2. They
                // stay inside the status group.
                Nodes.Add(OperationReceived);
                Nodes.Add(OperationOk);
                Nodes.Add(OperationOkTimestamp);
                #endregion
                #region ------------ CDC-Substitution (SV) -------------
                // ------------------ CDC-Substitution (SV) ------------------------
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                // blkEna closes the substitution group in Edition 2, in the same place as in the
                // INS class.
                Nodes.Add(BlockingEnabled);
                #endregion
                #region ------------ CDC-Pulse configuration (PC) ------
                // ------------------ CDC-Pulse configuration (PC) -----------------
                Nodes.Add(pulseConfig);
                #endregion
                #region ------------ CDC-Controllable Single Point (CO) ------------
                // ------------------ CDC-Controllable Single Point (CO) -----------
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                // operTimeout follows sboClass and is the last control setting. It is the only
                // attribute here that is added only in the Edition 2 branch and appears in no
                // other group.
                Nodes.Add(operTimeout);
                #endregion
                #region ------------ CDC-Descriptions (DC) -------------
                // ------------------ CDC-Descriptions (DC) ------------------------
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
                #endregion
                #endregion ---------------
            }
        }
    }
    #endregion ------------------------------------------------
    #region --------------------- [DataClass] TIec61850ModelCDC_SEC_Settings  ---------------------
    [DataContract]
    public class TIec61850ModelCDC_SEC_Settings : TIec61850ModelCDC_NodeDO
    {
        // ------------------ CDC-Status Info (ST) -------------------------
        /// <summary>
        /// Тип: INT32U <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA Counter { get; set; }

        /// <summary>
        /// Тип: ENUMERATED <br/>    
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA Severity { get; set; }

        /// <summary>
        /// Тип: TIME_STAMP <br/>    
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }

        /// <summary>
        /// Тип: OCTET STRING <br/>    
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA Address { get; set; }

        /// <summary>
        /// Тип: VISIBLE STRING <br/>    
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA addInfo { get; set; }

        // ------------------ CDC-Descriptions (DC) ------------------------
        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA Description { get; set; }

        /// <summary>
        /// Тип: UNICODE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        /// <summary>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Unlike the other classes, this one takes no model and has no edition branch. The same
        /// ten attributes are always added in the same order, whatever Standart is selected.
        /// </summary>
        public TIec61850ModelCDC_SEC_Settings() : base()
        {
            // ------------------ CDC-Status Info (ST) -------------------------
            Counter = new TIec61850ModelCDC_NodeDA() { Name = "cnt", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            Severity = new TIec61850ModelCDC_NodeDA() { Name = "sev", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            // addr is typed OCTET_STRING. It is the only attribute in this file with that type.
            Address = new TIec61850ModelCDC_NodeDA() { Name = "addr", DataType = TIec61850ModelCDC_DataTypeEnum.OCTET_STRING };
            addInfo = new TIec61850ModelCDC_NodeDA() { Name = "addInfo", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // ------------------ CDC-Descriptions (DC) ------------------------
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // The order is cnt, sev, t, addr, addInfo and then the five description attributes.
            // Inserting a node here shifts the position of everything after it.
            this.Nodes.Add(Counter); // cnt
            this.Nodes.Add(Severity); // sev
            this.Nodes.Add(Timestamp);   // t
            this.Nodes.Add(Address); // addr
            this.Nodes.Add(addInfo); // addInfo
            this.Nodes.Add(Description);
            this.Nodes.Add(DescriptionUnicode);
            this.Nodes.Add(CdcNamespace);
            this.Nodes.Add(cdcName);
            this.Nodes.Add(dataNs);
        }
    }
    #endregion ------------------------------------------------
    #region --------------------- [DataClass] TIec61850ModelCDC_BCR_Settings  ---------------------
    [DataContract]
    public class TIec61850ModelCDC_BCR_Settings : TIec61850ModelCDC_NodeDO
    {
        // ------------------ CDC-Status Info (ST) -------------------------
        /// <summary>
        /// Тип: INT64 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA actVal { get; set; }

        /// <summary>
        /// Тип: INT64 <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA frVal { get; set; }

        /// <summary>
        /// Тип: TimeStamp <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA FreezeTimestamp { get; set; }

        /// <summary>
        /// Тип: Quality <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }

        /// <summary>
        /// Тип: TimeStamp <br/>
        /// Описание: Инициализация
        /// </summary>
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }

        // ------------------ CDC-Анализируемая величина (MV) -------------------
        /// <summary>
        /// Тип: Unit <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        /// <summary>
        /// Тип: FLOAT32 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA pulsQty { get; set; }

        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA FreezeEnabled { get; set; }

        /// <summary>
        /// Тип: TimeStamp <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA strTm { get; set; }

        /// <summary>
        /// Тип: INT32 <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA FreezePeriod { get; set; }

        /// <summary>
        /// Тип: BOOLEAN <br/>
        /// Описание: Инициализация 
        /// </summary>
        public TIec61850ModelCDC_NodeDA FreezeReset { get; set; }

        // ------------------ CDC-Descriptions (DC) ------------------------
        /// <summary>
        /// Описание: Атрибут описания с набором символов <br/>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// </summary>
        public TIec61850ModelCDC_NodeDA Description { get; set; }

        /// <summary>
        /// Описание: Атрибут описания с международным набором символов <br/>
        /// Тип: UNICODE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// </summary>
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }

        /// <summary>
        /// Описание: Имя пространства имен, используемое для CDC <br/>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// </summary>
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        /// <summary>
        /// Описание: Имя CDC, для которого его атрибуты выражены <br/>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// </summary>
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        /// <summary>
        /// Описание: Имя пространства имен, используемое типами данных, которые используются классом данных <br/>
        /// Тип: VISIBLE_STRING255 <br/>
        /// Версия МЭК61850: Edition 1 <br/>
        /// </summary>
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Builds a binary counter reading. It has no edition branch, so every attribute, units
        /// included, is added for all editions. model is passed only to units.
        /// </summary>
        public TIec61850ModelCDC_BCR_Settings(Encs3mEXModel model) : base()
        {
            // ------------------ CDC-Status Info (ST) -------------------------
            this.actVal = new TIec61850ModelCDC_NodeDA() { Name = "actVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT64 };
            this.frVal = new TIec61850ModelCDC_NodeDA() { Name = "frVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT64 };
            this.FreezeTimestamp = new TIec61850ModelCDC_NodeDA() { Name = "frTm" };
            this.Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            this.Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            // ------------------ CDC-Анализируемая величина (MV) -------------------
            this.units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            // pulsQty is FLOAT32, while the counter values are INT64.
            this.pulsQty = new TIec61850ModelCDC_NodeDA() { Name = "pulsQty", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            this.FreezeEnabled = new TIec61850ModelCDC_NodeDA() { Name = "frEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // ------------------ CDC-Анализируемая величина (MV) -------------------
            this.strTm = new TIec61850ModelCDC_NodeDA() { Name = "strTm" };
            // frPd is INT32, so it can hold negative values. No unit is set for it here.
            this.FreezePeriod = new TIec61850ModelCDC_NodeDA() { Name = "frPd", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            this.FreezeReset = new TIec61850ModelCDC_NodeDA() { Name = "frRs", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // ------------------ CDC-Descriptions (DC) ------------------------
            this.Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            this.CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Nodes keeps the order of these Add calls: the five status values, then units,
            // pulsQty and frEna, then strTm, frPd and frRs, and finally the descriptions.
            this.Nodes.Add(actVal); // actVal
            this.Nodes.Add(frVal);  // frVal
            this.Nodes.Add(FreezeTimestamp);   // frTm
            this.Nodes.Add(Quality);      // q
            this.Nodes.Add(Timestamp);      // t
            // ------------------ CDC-Анализируемая величина (MV) -------------------
            this.Nodes.Add(units);  // units
            this.Nodes.Add(pulsQty);// pulsQty
            this.Nodes.Add(FreezeEnabled);  // frEna

            // ------------------ CDC-Анализируемая величина (MV) -------------------
            this.Nodes.Add(strTm);// strTm
            this.Nodes.Add(FreezePeriod); // frPd
            this.Nodes.Add(FreezeReset); // frRs
            // ------------------ CDC-Descriptions (DC) ------------------------
            this.Nodes.Add(Description);
            this.Nodes.Add(DescriptionUnicode);
            this.Nodes.Add(CdcNamespace);
            this.Nodes.Add(cdcName);
            this.Nodes.Add(dataNs);
        }
    }
    #endregion ------------------------------------------------
}
