/*
 * Defines the DPL data object. It holds DC-constrained strings for vendor, revisions, serial
 * number, model, location, name, owner and operators, three float coordinates, an mRID, and the EX
 * namespace attributes, all created once by the constructor. InitNodes rebuilds Nodes from those
 * objects each time it runs, at construction and on edition change. It picks 10 attributes for
 * first edition and all 20 otherwise. Children are reused across rebuilds, so their values
 * persist.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DPL : CDC
    {
        #region CDC Свойства

        public override tCDCEnum cdc => tCDCEnum.DPL;

        public DA_VISIBLE_STRING vendor { get; set; }
        public DA_VISIBLE_STRING hwRev { get; set; }
        public DA_VISIBLE_STRING swRev { get; set; }
        public DA_VISIBLE_STRING serNum { get; set; }
        public DA_VISIBLE_STRING model { get; set; }
        public DA_VISIBLE_STRING location { get; set; }
        /// <summary>
        /// The property is named da_name, but the string passed to its constructor is "name".
        /// </summary>
        public DA_VISIBLE_STRING da_name { get; set; }
        public DA_VISIBLE_STRING owner { get; set; }
        public DA_VISIBLE_STRING ePSName { get; set; }
        public DA_VISIBLE_STRING primeOper { get; set; }
        public DA_VISIBLE_STRING secondOper { get; set; }
        public DA_FLOAT32 latitude { get; set; }
        public DA_FLOAT32 longitude { get; set; }
        public DA_FLOAT32 altitude { get; set; }
        public DA_UNICODE_STRING mRID { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion CDC Свойства

        #region CDC Конструктор

        public DPL(ModelNode parentNode, string name) : this(parentNode, name, false) { }

        public DPL(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false, false) { }

        public DPL(ModelNode parentNode, string name, bool mandatory, bool isLLN0) : this(parentNode, name, mandatory, isLLN0, false) { }

        /// <summary>
        /// The shorter overloads chain here and fill the omitted flags with false.
        /// </summary>
        public DPL(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN) : base(parentNode, name, mandatory)
        {
            // vendor is the only DC attribute given the extra true argument, and dataNs is the
            // only EX one. No dchg flags are set in this class.
            vendor = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "vendor", true);
            hwRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "hwRev");
            swRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "swRev");
            serNum = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "serNum");
            model = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "model");
            location = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "location");
            da_name = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "name");
            owner = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "owner");
            ePSName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "ePSName");
            primeOper = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "primeOper");
            secondOper = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "secondOper");
            latitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, "latitude");
            longitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, "longitude");
            altitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, "altitude");
            mRID = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "mRID");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Runs last because InitNodes dereferences cdcNs, cdcName and dataNs.
            Init();
        }

        #endregion  CDC Конструктор

        #region CDC Методы

        public override void InitNodes()
        {
            Nodes.Clear();
            // First edition lists only vendor through da_name plus the three namespace attributes.
            // d and dU are left out here, although CMV and CSD list them in both editions.
            if (Edition == tEdition.First)
            {
                // Recomputed on every call, so changes to IsExCDC or IsExData take effect at the
                // next rebuild.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(hwRev);
                Nodes.Add(swRev);
                Nodes.Add(serNum);
                Nodes.Add(model);
                Nodes.Add(location);
                Nodes.Add(da_name);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                // Every other edition lists all 20 properties in declaration order, so a new
                // property must also be added here to appear in Nodes.
                Nodes.Add(vendor);
                Nodes.Add(hwRev);
                Nodes.Add(swRev);
                Nodes.Add(serNum);
                Nodes.Add(model);
                Nodes.Add(location);
                Nodes.Add(da_name);
                Nodes.Add(owner);
                Nodes.Add(ePSName);
                Nodes.Add(primeOper);
                Nodes.Add(secondOper);
                Nodes.Add(latitude);
                Nodes.Add(longitude);
                Nodes.Add(altitude);
                Nodes.Add(mRID);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        public void Init()
        {
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
            // Edition changes only reselect from the existing children, without recreating them.
            InitNodes();
        }

        #endregion
    }
}
