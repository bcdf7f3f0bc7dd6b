/*
 * Builds the child trees of an analogue and a binary step control data object. Each constructor
 * first creates every member as a property, then adds a chosen subset to the inherited Nodes
 * collection in a fixed order. The analogue class picks one of two lists by the edition in
 * model.Iec61850.Standart, while the binary class adds one list for every edition. Nested
 * analogue, originator, unit and scaling objects are built with the same model. Members left out
 * of Nodes still exist as properties.
 */
using System.Runtime.Serialization;
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Analogue step control settings. The two branches use different member lists, not one list
    /// plus extras: SP_setMag, SP_origin, SP_operTm and MX_setMag are only in the Edition_1 list.
    /// ctlNum, mxVal and the select, operate, substitution and block members are only in the
    /// later-edition list.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_APC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Child only in the Edition_1 layout, at position 0, ahead of SP_origin at 1 and SP_operTm
        /// at 2 (positions counted from zero).
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings SP_setMag { get; set; }
        public TIec61850ModelCDC_Originator_Settings SP_origin { get; set; }
        public TIec61850ModelCDC_NodeDA SP_operTm { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings MX_setMag { get; set; }
        /// <summary>
        /// The only member of the SP/MX group that is a child in both layouts: position 4 in
        /// Edition_1 and position 0 in later editions. Code that finds it by position therefore has
        /// to know the edition.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings MX_origin { get; set; }
        /// <summary>
        /// INT8U child only in the later-edition list, at position 1 right after the originator.
        /// </summary>
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }
        /// <summary>
        /// Analogue value that is a child only in later editions, at position 2. The Edition_1 list
        /// has no mxVal child.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings mxVal { get; set; }
        /// <summary>
        /// q and t are children in both lists: positions 5 and 6 in Edition_1, positions 3 and 4 in
        /// later editions.
        /// </summary>
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }
        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }
        public TIec61850ModelCDC_NodeDA opOk { get; set; }
        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }
        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }
        /// <summary>
        /// The unit and scaling objects add fixed child lists whatever the model says, so their
        /// inner layout is the same in both editions.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        /// <summary>
        /// Named db here and dB in the binary control, so a lookup by name has to match the class.
        /// </summary>
        public TIec61850ModelCDC_NodeDA db { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings minVal { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings maxVal { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings stepSize { get; set; }
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// model.Iec61850 is read without a check in the edition test, so it must not be null. The
        /// same model is also handed to every nested settings object built below.
        /// </summary>
        public TIec61850ModelCDC_APC_Settings(Encm3V5Model model)
        {
            // SP_ and MX_ members both use the names setMag and origin. In the Edition_1 list,
            // Nodes therefore holds two children named setMag and two named origin, so anything
            // that looks a child up by name will find the first of each.
            SP_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "setMag" };
            SP_origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            // SP_operTm, q, t, ctlModel, tOpOk, subQ, sboClass and db set no DataType, so they
            // keep whatever default NodeDA gives them.
            SP_operTm = new TIec61850ModelCDC_NodeDA { Name = "operTm" };
            // Position 3 in the Edition_1 list. Because it shares its Name with SP_setMag, only
            // the property tells the two apart.
            MX_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "setMag" };
            MX_origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            q = new TIec61850ModelCDC_NodeDA { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA { Name = "t" };
            // ctlModel is a child in both layouts but gets no DataType here, while the binary
            // control gives its ctlModel ENUMERATED.
            ctlModel = new TIec61850ModelCDC_NodeDA { Name = "ctlModel" };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
            // minVal, maxVal and stepSize are separate analogue values, each with its own Name and
            // subtree. They sit at positions 10 to 12 in Edition_1 and 20 to 22 in later editions.
            minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "minVal" };
            maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "maxVal" };
            stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "stepSize" };
            // The five description members d, dU, cdcNs, cdcName and dataNs end both lists in the
            // same order. They are the last five children in either layout: positions 13 to 17, or
            // 24 to 28.
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // The members from here on are built in every edition but only become children in the
            // later-edition branch.
            ctlNum = new TIec61850ModelCDC_NodeDA { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            mxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "mxVal" };
            // stSeld, opRcvd and opOk are BOOLEAN children at positions 5 to 7 of the later list.
            stSeld = new TIec61850ModelCDC_NodeDA { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opRcvd = new TIec61850ModelCDC_NodeDA { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            tOpOk = new TIec61850ModelCDC_NodeDA { Name = "tOpOk" };
            // The substitution group subEna, subVal, subQ and subID fills positions 9 to 12 of the
            // later list. blkEna follows at 13.
            subEna = new TIec61850ModelCDC_NodeDA { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; ;
            blkEna = new TIec61850ModelCDC_NodeDA { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // INT32U child at position 15 of the later list, followed by sboClass at 16.
            sboTimeout = new TIec61850ModelCDC_NodeDA { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA { Name = "sboClass" };
            db = new TIec61850ModelCDC_NodeDA { Name = "db" };
            // INT32U child at position 23 of the later list, directly before d.
            operTimeout = new TIec61850ModelCDC_NodeDA { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // This test is the inverse of the one in the primitive classes. A null Standart again
            // selects the Edition_1 layout.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {                
                // Example: with Standart null this branch runs, and Nodes ends with 18 children,
                // starting SP_setMag, SP_origin, SP_operTm.
                Nodes.Add(SP_setMag);
                Nodes.Add(SP_origin);
                Nodes.Add(SP_operTm);
                // The SP group fills positions 0 to 2 and the MX group positions 3 and 4, so q
                // starts at position 5.
                Nodes.Add(MX_setMag);
                Nodes.Add(MX_origin);
                Nodes.Add(q);
                Nodes.Add(t);
                // q, t and ctlModel keep this relative order in both lists, but later editions put
                // nine members between t and ctlModel.
                Nodes.Add(ctlModel);
                Nodes.Add(units);
                // In this list units and sVC are next to each other at positions 8 and 9. The
                // later list puts db between them.
                Nodes.Add(sVC);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);
                Nodes.Add(d);
                Nodes.Add(dU); 
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // In later editions only MX_origin is kept from the SP/MX pairs. It is the first
                // child and has the name origin.
                Nodes.Add(MX_origin);
                // Example: with an edition other than Edition_1, the later list has 29 children,
                // with Nodes[0] MX_origin and Nodes[1] ctlNum. It holds 14 members shared with
                // Edition_1 and 15 of its own.
                Nodes.Add(ctlNum);
                Nodes.Add(mxVal);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(opRcvd);
                Nodes.Add(opOk);
                Nodes.Add(tOpOk);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                // ctlModel is at position 14 here against 7 in Edition_1.
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(units);
                // db is at position 18, between units and sVC. It is not a child in the Edition_1
                // list.
                Nodes.Add(db);
                Nodes.Add(sVC);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);
                // operTimeout is at position 23 and is a child only in this list.
                Nodes.Add(operTimeout);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                // dataNs is the last child, at position 28 here against 17 in Edition_1.
                Nodes.Add(dataNs);
            }
        }
    }
    /// <summary>
    /// Binary step control settings with one fixed list of thirty children for every edition.
    /// Unlike the analogue control, it has a persistent flag and names the deadband dB.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_BAC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// First child of the fixed list, the same first child as the later-edition analogue
        /// layout.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }
        
        public TIec61850ModelCDC_AnalogueValue_Settings mxVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }
        public TIec61850ModelCDC_NodeDA opOk { get; set; }

        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }

        /// <summary>
        /// BOOLEAN child at position 14, between blkEna and ctlModel. The analogue control has no
        /// such member, so every later child sits one position further on than in its later list.
        /// </summary>
        public TIec61850ModelCDC_NodeDA persistent { get; set; }
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        /// <summary>
        /// Named dB with INT32U, whereas the analogue control names the same slot db with no
        /// DataType.
        /// </summary>
        public TIec61850ModelCDC_NodeDA dB { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings minVal { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings maxVal { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings stepSize { get; set; }

        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// There is no edition test, so model is only handed to the nested originator,
        /// analogue-value, unit and scaling constructors. Unit and ScaledValueConfig add the same
        /// children whatever model they get.
        /// </summary>
        public TIec61850ModelCDC_BAC_Settings(Encm3V5Model model)
        {
            // origin is the only Originator child here, so there is no duplicate name as in the
            // analogue control's Edition_1 list.
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            // ctlNum and mxVal take positions 1 and 2, the same positions as in the analogue
            // control's later list.
            ctlNum = new TIec61850ModelCDC_NodeDA { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            mxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "mxVal" };
            q = new TIec61850ModelCDC_NodeDA { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opRcvd = new TIec61850ModelCDC_NodeDA { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            tOpOk = new TIec61850ModelCDC_NodeDA { Name = "tOpOk" };
            subEna = new TIec61850ModelCDC_NodeDA { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            blkEna = new TIec61850ModelCDC_NodeDA { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            persistent = new TIec61850ModelCDC_NodeDA { Name = "persistent", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // Gets ENUMERATED, where the analogue control leaves ctlModel without a DataType. The
            // same holds for sboClass below.
            ctlModel = new TIec61850ModelCDC_NodeDA { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            sboTimeout = new TIec61850ModelCDC_NodeDA { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            // sboClass is at position 17, one further on than the analogue control's 16, because
            // persistent sits in front of it.
            sboClass = new TIec61850ModelCDC_NodeDA { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            // dB sits at position 19 between units and sVC, matching the analogue control's later
            // ordering shifted by one.
            dB = new TIec61850ModelCDC_NodeDA { Name = "dB", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
            minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "minVal" };
            maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "maxVal" };
            // stepSize is an analogue value, but its own DataType is set to INT32U after
            // construction. Any type chosen inside the constructor is replaced on that object.
            stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "stepSize", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            // operTimeout gets no DataType here, while the analogue control gives its operTimeout
            // INT32U.
            operTimeout = new TIec61850ModelCDC_NodeDA { Name = "operTimeout" };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // All members are created before any are added, so the order of Nodes follows these
            // Add calls and not the order of construction.
            Nodes.Add(origin);
            // Example of the resulting order: origin 0, ctlNum 1, mxVal 2, q 3, t 4. The shift
            // from persistent only begins at position 14.
            Nodes.Add(ctlNum);
            Nodes.Add(mxVal);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(stSeld);
            Nodes.Add(opRcvd);
            Nodes.Add(opOk);
            Nodes.Add(tOpOk);
            Nodes.Add(subEna);
            Nodes.Add(subVal);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            Nodes.Add(blkEna);
            // persistent goes in at position 14, right after blkEna at 13.
            Nodes.Add(persistent);
            Nodes.Add(ctlModel);
            Nodes.Add(sboTimeout);
            Nodes.Add(sboClass);
            Nodes.Add(units);
            Nodes.Add(dB);
            Nodes.Add(sVC);
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            // stepSize goes in at position 23, after minVal and maxVal, and carries the INT32U
            // DataType set in its initializer.
            Nodes.Add(stepSize);
            Nodes.Add(operTimeout);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            // dataNs is the thirtieth child, at position 29. The description block covers
            // positions 25 to 29 in every edition.
            Nodes.Add(dataNs);
        }
    }
}
