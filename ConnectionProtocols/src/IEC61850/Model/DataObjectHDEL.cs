/*
 * Data object that routes children named phsABHar, phsBCHar and phsCAHar to sub data objects and
 * all others to data attributes, using the routing in DataObjectWithSubDO.
 */
using System.Collections.Generic;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    public class DataObjectHDEL : DataObjectWithSubDO
    {
        #region Properties
        protected override List<string> ListSubDO => new List<string>()
        {
            "phsABHar",
            "phsBCHar",
            "phsCAHar"
        };
        #endregion

        #region Constructors
        /// <summary>
        /// The rest of the path (after the data object's name) is added as for DataObject.
        /// </summary>
        public DataObjectHDEL(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : base(parent, fc, name)
        {
            // Runs after the base constructor has created the empty lists, so "phsABHar$har"
            // yields sub data object phsABHar holding attribute har.
            AddData(fc, data);
        }

        public DataObjectHDEL(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component)
        {
        }
        #endregion
    }
}
