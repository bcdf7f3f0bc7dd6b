using System.Runtime.Serialization;
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Curve settings object: three curve blocks with their own end point, point count and point
    /// list, followed by axis units, descriptions and CDC naming attributes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CSG_Settings: TIec61850ModelCDC_NodeDO
    {
        /// <summary>Seguimiento punto final en horizontal</summary>
        public TIec61850ModelCDC_NodeDA SP_pointZ { get; set; }

        /// <summary>Seguimiento número de puntos</summary>
        public TIec61850ModelCDC_NodeDA SP_numPts { get; set; }

        /// <summary>Seguimiento puntos definitorios</summary>
        public TIec61850ModelCDC_NodeDO SP_crvPts { get; set; }

        /// <summary>Seguimiento punto final en horizontal</summary>
        public TIec61850ModelCDC_NodeDA SG_pointZ { get; set; }

        /// <summary>Seguimiento número de puntos</summary>
        public TIec61850ModelCDC_NodeDA SG_numPts { get; set; }

        /// <summary>Seguimiento puntos definitorios</summary>
        public TIec61850ModelCDC_NodeDO SG_crvPts { get; set; }

        /// <summary>Seguimiento punto final en horizontal</summary>
        public TIec61850ModelCDC_NodeDA SE_pointZ { get; set; }

        /// <summary>Seguimiento número de puntos</summary>
        public TIec61850ModelCDC_NodeDA SE_numPts { get; set; }

        /// <summary>Seguimiento puntos definitorios</summary>
        public TIec61850ModelCDC_NodeDO SE_crvPts { get; set; }

        /// <summary>Unidades del eje x</summary>
        public TIec61850ModelCDC_Unit_Settings xUnits { get; set; }

        /// <summary>Unidades del eje y</summary>
        public TIec61850ModelCDC_Unit_Settings yUnits { get; set; }

        /// <summary>Unidades del eje z</summary>
        public TIec61850ModelCDC_Unit_Settings zUnits { get; set; }

        /// <summary>maxPts</summary>
        public TIec61850ModelCDC_NodeDA maxPts { get; set; }

        /// <summary>Abreviación eje x</summary>
        public TIec61850ModelCDC_NodeDA xd { get; set; }

        /// <summary>Abreviación eje x</summary>
        public TIec61850ModelCDC_NodeDA xdU { get; set; }

        /// <summary>Abreviación eje y</summary>
        public TIec61850ModelCDC_NodeDA yd { get; set; }

        /// <summary>Abreviación eje y</summary>
        public TIec61850ModelCDC_NodeDA ydU { get; set; }

        /// <summary>Abreviación eje z</summary>
        public TIec61850ModelCDC_NodeDA zd { get; set; }

        /// <summary>Abreviación eje z</summary>
        public TIec61850ModelCDC_NodeDA zdU { get; set; }

        /// <summary>Abreviación</summary>
        public TIec61850ModelCDC_NodeDA d { get; set; }

        /// <summary>Abreviación</summary>
        public TIec61850ModelCDC_NodeDA dU { get; set; }

        /// <summary>Namespace referencia CDC</summary>
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        /// <summary>Nombre del objeto CDC</summary>
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        /// <summary>Namespace referencia de datos</summary>
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        #region Constructor
            /// <summary>
            /// Builds the complete fixed child tree at construction; the model argument is only
            /// passed on to the sub-objects that need it.
            /// </summary>
            public TIec61850ModelCDC_CSG_Settings(Encs3mV2Model model)
            {

                // The three curve blocks (SP_, SG_, SE_) reuse the same child names "pointZ",
                // "numPts" and "crvPts", so nodes under this object are told apart only by
                // position in Nodes and by the C# property that holds them, not by Name.
                SP_pointZ = new TIec61850ModelCDC_NodeDA { Name = "pointZ", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
                SP_numPts = new TIec61850ModelCDC_NodeDA { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
                SP_crvPts = new TIec61850ModelCDC_NodeDO{ Name = "crvPts" };
                // The loop bound of 1 creates exactly one point, named "[0]", so crvPts starts
                // with a single entry however large maxPts or numPts are later set; the name uses
                // the bracketed index as the element label.
                for(int i=0; i < 1; ++i)
                {   
                    // Each point receives the shared model reference so it can build its own
                    // children; all three curve blocks hang their points off the same model
                    // instance.
                    SP_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model) { Name = $"[{i}]" });  
                }   

                SG_pointZ = new TIec61850ModelCDC_NodeDA { Name = "pointZ", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
                SG_numPts = new TIec61850ModelCDC_NodeDA { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
                SG_crvPts = new TIec61850ModelCDC_NodeDO{ Name = "crvPts" };
                for(int i=0; i < 1; ++i)
                {   
                    SG_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model) { Name = $"[{i}]" });  
                }   

                SE_pointZ = new TIec61850ModelCDC_NodeDA { Name = "pointZ", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
                SE_numPts = new TIec61850ModelCDC_NodeDA { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
                SE_crvPts = new TIec61850ModelCDC_NodeDO{ Name = "crvPts" };
                for(int i=0; i < 1; ++i)
                {   
                    SE_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model) { Name = $"[{i}]" });  
                }   

                // Axis units are full unit sub-objects, each building its own children from the
                // model, not single attributes.
                xUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "xUnits" };
                yUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "yUnits" };
                zUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "zUnits" };
                // maxPts and the numPts attributes share INT16U, so point counts range from 0 to
                // 65535.
                maxPts = new TIec61850ModelCDC_NodeDA { Name = "maxPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
                // Each description comes as a pair: a VISIBLE_STRING form and a UNICODE_STRING
                // form carrying the "U" suffix, for the x, y and z axes and for the object as a
                // whole.
                xd = new TIec61850ModelCDC_NodeDA { Name = "xd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                xdU = new TIec61850ModelCDC_NodeDA { Name = "xdU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
                yd = new TIec61850ModelCDC_NodeDA { Name = "yd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                ydU = new TIec61850ModelCDC_NodeDA { Name = "ydU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
                zd = new TIec61850ModelCDC_NodeDA { Name = "zd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                zdU = new TIec61850ModelCDC_NodeDA { Name = "zdU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
                d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
                // cdcNs, cdcName and dataNs close the object in this class and in both control
                // classes below, always as VISIBLE_STRING.
                cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

                // Nodes is filled in the order declared here, and that order is the order children
                // appear in the tree; the three curve blocks come first, then axis units, maxPts,
                // axis descriptions and the CDC naming attributes.
                Nodes.Add(SP_pointZ);
                Nodes.Add(SP_numPts);
                // crvPts is added as a whole object node, so its "[0]" child is reached through it
                // rather than listed directly under this object.
                Nodes.Add(SP_crvPts);
                Nodes.Add(SG_pointZ);
                Nodes.Add(SG_numPts);
                Nodes.Add(SG_crvPts);
                Nodes.Add(SE_pointZ);
                Nodes.Add(SE_numPts);
                Nodes.Add(SE_crvPts);
                Nodes.Add(xUnits);
                Nodes.Add(yUnits);
                Nodes.Add(zUnits);
                Nodes.Add(maxPts);
                Nodes.Add(xd);
                Nodes.Add(xdU);
                Nodes.Add(yd);
                Nodes.Add(ydU);
                Nodes.Add(zd);
                Nodes.Add(zdU);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        #endregion constructor

    }

    /// <summary>
    /// Originator sub-object shared by both control classes below; it holds a category and an
    /// identity of the control source.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_Originator_Settings: TIec61850ModelCDC_NodeDO
    {
        /// <summary>Categoría del originador</summary>
        public TIec61850ModelCDC_NodeDA orCat { get; set; }

        /// <summary>Identificador del originador</summary>
        public TIec61850ModelCDC_NodeDA orIdent { get; set; }


        #region Constructor
            /// <summary>
            /// The model argument is not used here; it is kept so every settings class is built
            /// with the same constructor shape.
            /// </summary>
            public TIec61850ModelCDC_Originator_Settings(Encs3mV2Model model)
            {

                // orCat is ENUMERATED and orIdent an OCTET_STRING, so the identity is raw bytes
                // rather than text.
                orCat = new TIec61850ModelCDC_NodeDA { Name = "orCat", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                orIdent = new TIec61850ModelCDC_NodeDA { Name = "orIdent", DataType = TIec61850ModelCDC_DataTypeEnum.OCTET_STRING };

                // Category is listed before identity in Nodes.
                Nodes.Add(orCat);
                Nodes.Add(orIdent);
            }
        #endregion constructor

    }

    /// <summary>
    /// Cell sub-object: a rectangle bounded by x and y start and end values, all FLOAT32.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_Cell_Settings: TIec61850ModelCDC_NodeDO
    {
        /// <summary>Inicio eje x</summary>
        public TIec61850ModelCDC_NodeDA xStart { get; set; }

        /// <summary>Fin eje x</summary>
        public TIec61850ModelCDC_NodeDA xEnd { get; set; }

        /// <summary>Inicio eje y</summary>
        public TIec61850ModelCDC_NodeDA yStart { get; set; }

        /// <summary>Fin eje y</summary>
        public TIec61850ModelCDC_NodeDA yEnd { get; set; }


        #region Constructor
            /// <summary>
            /// The model argument is not used here; children are plain attributes with fixed names.
            /// </summary>
            public TIec61850ModelCDC_Cell_Settings(Encs3mV2Model model)
            {

                xStart = new TIec61850ModelCDC_NodeDA { Name = "xStart", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
                xEnd = new TIec61850ModelCDC_NodeDA { Name = "xEnd", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
                yStart = new TIec61850ModelCDC_NodeDA { Name = "yStart", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
                yEnd = new TIec61850ModelCDC_NodeDA { Name = "yEnd", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };

                // Children are kept in start/end order for x, then for y.
                Nodes.Add(xStart);
                Nodes.Add(xEnd);
                Nodes.Add(yStart);
                Nodes.Add(yEnd);
            }
        #endregion constructor

    }

    /// <summary>
    /// Calendar time sub-object describing a recurring moment: an occurrence count and its type and
    /// period, then weekday, month, day, hour and minute.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CalendarTime_Settings: TIec61850ModelCDC_NodeDO
    {
        /// <summary>Ocurrencia</summary>
        public TIec61850ModelCDC_NodeDA occ { get; set; }

        /// <summary>Tipos de Ocurrencia</summary>
        public TIec61850ModelCDC_NodeDA occType { get; set; }

        /// <summary>Periodicidad</summary>
        public TIec61850ModelCDC_NodeDA occPer { get; set; }

        /// <summary>Día de la semana</summary>
        public TIec61850ModelCDC_NodeDA weekDay { get; set; }

        /// <summary>Mes</summary>
        public TIec61850ModelCDC_NodeDA month { get; set; }

        /// <summary>Día</summary>
        public TIec61850ModelCDC_NodeDA day { get; set; }

        /// <summary>Hora</summary>
        public TIec61850ModelCDC_NodeDA hr { get; set; }

        /// <summary>Minutos</summary>
        public TIec61850ModelCDC_NodeDA mn { get; set; }


        #region Constructor
            /// <summary>
            /// The model argument is not used here; every child is a plain attribute.
            /// </summary>
            public TIec61850ModelCDC_CalendarTime_Settings(Encs3mV2Model model)
            {

                // occ is INT16U, allowing 0 to 65535 occurrences, while day, hr and mn are INT8U,
                // allowing 0 to 255 each.
                occ = new TIec61850ModelCDC_NodeDA { Name = "occ", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
                // occType, occPer, weekDay and month are ENUMERATED, so their values are codes
                // rather than numbers with a unit.
                occType = new TIec61850ModelCDC_NodeDA { Name = "occType", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                occPer = new TIec61850ModelCDC_NodeDA { Name = "occPer", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                weekDay = new TIec61850ModelCDC_NodeDA { Name = "weekDay", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                month = new TIec61850ModelCDC_NodeDA { Name = "month", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                day = new TIec61850ModelCDC_NodeDA { Name = "day", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
                hr = new TIec61850ModelCDC_NodeDA { Name = "hr", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
                mn = new TIec61850ModelCDC_NodeDA { Name = "mn", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };

                // Children go into Nodes in the declared order, from occurrence fields down to the
                // minute.
                Nodes.Add(occ);
                Nodes.Add(occType);
                Nodes.Add(occPer);
                Nodes.Add(weekDay);
                Nodes.Add(month);
                Nodes.Add(day);
                Nodes.Add(hr);
                Nodes.Add(mn);
            }
        #endregion constructor

    }

    /// <summary>
    /// Analogue control object: originator and control number, the analogue value, selection and
    /// operation flags, substitution and blocking, control model and timing, units, scaling,
    /// limits, step size and CDC naming attributes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_BAC_Settings: TIec61850ModelCDC_NodeDO
    {
        /// <summary>Originator (orIdent orCat): Debe ser usado para identificar a la fuente del control (ejemplo: Operador o el origen que ha disparado el mando).</summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }

        /// <summary>Control Number: Contador de 8 bits el cual se incrementa en cada cambio de valores y se utiliza para asociar un comando con su respuesta.</summary>
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        /// <summary>Indica si se han alcanzado o no los máximos (mxVal) o los mínimos (minVal) para los valores de salidas analógicas si esto no implica que el elemento se haya desviado de los límites.</summary>
        public TIec61850ModelCDC_AnalogueValue_Settings mxVal { get; set; }

        public TIec61850ModelCDC_NodeDA q { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }

        /// <summary>Estado de la selección del control de salida.</summary>
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        /// <summary>Indica que el comando espera en la cola para ser procesado después del comando actual.</summary>
        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }

        /// <summary>Indica que el comando se realizó correctamente.</summary>
        public TIec61850ModelCDC_NodeDA opOk { get; set; }

        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        /// <summary>Valor de sustitución al valor que se recibe del CDC que señaliza la comanda. No aplica si la comanda es un bypass.</summary>
        public TIec61850ModelCDC_AnalogueValue_Settings subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        /// <summary>Identifica la fuente de sustitución.</summary>
        public TIec61850ModelCDC_NodeDA subID { get; set; }

        /// <summary>Out of service - Fuera de servicio.</summary>
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }

        /// <summary>Persistencia de salidas (si es false, al realizarse un bypass si el CDC ya no existe powerVault-data-server llamará a la función para eliminar la sustitución). Este campo se ajustará en los CDC con BAC.</summary>
        public TIec61850ModelCDC_NodeDA persistent { get; set; }

        /// <summary>Modelo de Control.</summary>
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        /// <summary>Control Tímeout.</summary>
        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        /// <summary>Actualmente usado por el servidor IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        /// <summary>Actualmente usado por el servidor IEC-61850.</summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        /// <summary>Actualmente usado por el servidor IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA dB { get; set; }

        /// <summary>Actualmente usado por el servidor IEC-61850.</summary>
        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_AnalogueValue_Settings minVal { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_AnalogueValue_Settings maxVal { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_AnalogueValue_Settings stepSize { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA d { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA dU { get; set; }

        /// <summary>Actualmente usado por el servidor IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        /// <summary>Nombre del objeto CDC</summary>
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        /// <summary>Namespace referencia de datos</summary>
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        #region Constructor
            /// <summary>
            /// Sub-objects that need the model (origin, analogue values, units, scaled value
            /// config) receive it; plain attributes are created directly.
            /// </summary>
            public TIec61850ModelCDC_BAC_Settings(Encs3mV2Model model)
            {

                // origin is a full originator sub-object, so it carries its own orCat and orIdent
                // children.
                origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
                // ctlNum is INT8U, so it runs from 0 to 255; after 255 the next command number
                // wraps to 0.
                ctlNum = new TIec61850ModelCDC_NodeDA { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
                // mxVal, subVal, minVal and maxVal are analogue value sub-objects rather than
                // single attributes, so each builds its own children from the model.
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
                ctlModel = new TIec61850ModelCDC_NodeDA { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                // sboTimeout and dB are INT32U, so they range from 0 to 4294967295.
                sboTimeout = new TIec61850ModelCDC_NodeDA { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
                sboClass = new TIec61850ModelCDC_NodeDA { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                // units and sVC are sub-objects built from the model, not plain attributes.
                units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
                dB = new TIec61850ModelCDC_NodeDA { Name = "dB", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
                sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
                minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "minVal" };
                maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "maxVal" };
                stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "stepSize", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
                operTimeout = new TIec61850ModelCDC_NodeDA { Name = "operTimeout" };
                d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
                cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

                // Nodes is filled in the exact order of creation above, which sets the order of
                // children in the tree.
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(mxVal);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(opRcvd);
                Nodes.Add(opOk);
                Nodes.Add(tOpOk);
                Nodes.Add(subEna);
                // The substitution group subEna, subVal, subQ and subID is kept together in Nodes.
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                Nodes.Add(persistent);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(units);
                Nodes.Add(dB);
                Nodes.Add(sVC);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);
                Nodes.Add(operTimeout);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        #endregion constructor

    }

    /// <summary>
    /// Enumerated control object: like the analogue control but holding stVal and subVal as
    /// ENUMERATED attributes, and without analogue values, units, scaling, limits or persistence.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ENC_Settings: TIec61850ModelCDC_NodeDO
    {
        /// <summary>Originator (orIdent orCat): Debe ser usado para identificar a la fuente del control (ejemplo: Operador o el origen que ha disparado el mando).</summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }

        /// <summary>Control Number: Contador de 8 bits el cual se incrementa en cada cambio de valores y se utiliza para asociar un comando con su respuesta.</summary>
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        public TIec61850ModelCDC_NodeDA q { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }

        /// <summary>Estado de la selección del control de salida.</summary>
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        /// <summary>Indica que el comando espera en la cola para ser procesado después del comando actual.</summary>
        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }

        /// <summary>Indica que el comando se realizó correctamente.</summary>
        public TIec61850ModelCDC_NodeDA opOk { get; set; }

        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        /// <summary>Valor de sustitución al valor que se recibe del CDC que señaliza la comanda. No aplica si la comanda es un bypass.</summary>
        public TIec61850ModelCDC_NodeDA subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        /// <summary>Identifica la fuente de sustitución.</summary>
        public TIec61850ModelCDC_NodeDA subID { get; set; }

        /// <summary>Out of service - Fuera de servicio.</summary>
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }

        /// <summary>Modelo de Control.</summary>
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        /// <summary>Control Tímeout.</summary>
        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        /// <summary>Actualmente usado por el servidor IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        /// <summary>Actualmente usado por el servidor IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA d { get; set; }

        /// <summary>Actualmente usado por el IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA dU { get; set; }

        /// <summary>Actualmente usado por el servidor IEC-61850.</summary>
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        /// <summary>Nombre del objeto CDC</summary>
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        /// <summary>Namespace referencia de datos</summary>
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        #region Constructor
            /// <summary>
            /// Only origin needs the model here; every other child is a plain attribute.
            /// </summary>
            public TIec61850ModelCDC_ENC_Settings(Encs3mV2Model model)
            {

                origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
                // ctlNum is INT8U, so it runs from 0 to 255 and wraps to 0 after 255.
                ctlNum = new TIec61850ModelCDC_NodeDA { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
                // stVal is ENUMERATED; the substituted value subVal uses the same type so it can
                // replace stVal directly.
                stVal = new TIec61850ModelCDC_NodeDA { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                q = new TIec61850ModelCDC_NodeDA { Name = "q" };
                t = new TIec61850ModelCDC_NodeDA { Name = "t" };
                stSeld = new TIec61850ModelCDC_NodeDA { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
                opRcvd = new TIec61850ModelCDC_NodeDA { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
                opOk = new TIec61850ModelCDC_NodeDA { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
                tOpOk = new TIec61850ModelCDC_NodeDA { Name = "tOpOk" };
                subEna = new TIec61850ModelCDC_NodeDA { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
                subVal = new TIec61850ModelCDC_NodeDA { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                subQ = new TIec61850ModelCDC_NodeDA { Name = "subQ" };
                subID = new TIec61850ModelCDC_NodeDA { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                blkEna = new TIec61850ModelCDC_NodeDA { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
                ctlModel = new TIec61850ModelCDC_NodeDA { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                // sboTimeout and operTimeout are both INT32U, ranging from 0 to 4294967295.
                sboTimeout = new TIec61850ModelCDC_NodeDA { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
                sboClass = new TIec61850ModelCDC_NodeDA { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
                operTimeout = new TIec61850ModelCDC_NodeDA { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
                d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
                cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
                dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

                // Nodes follows the creation order above; this order sets the order of children in
                // the tree.
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(opRcvd);
                Nodes.Add(opOk);
                Nodes.Add(tOpOk);
                Nodes.Add(subEna);
                // The substitution group subEna, subVal, subQ and subID stays together, directly
                // before blkEna.
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(operTimeout);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        #endregion constructor

    }
}
