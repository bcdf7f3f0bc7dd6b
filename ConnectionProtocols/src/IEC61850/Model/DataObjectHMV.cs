using System.Collections.Generic;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    /// <summary>
    /// A data object whose "har" component becomes a sub data object. All other components become
    /// attributes.
    /// </summary>
    public class DataObjectHMV : DataObjectWithSubDO
    {
        #region Properties
        protected override List<string> ListSubDO => new List<string>()
        {
            "har"
        };
        #endregion

        #region Constructors
        /// <summary>
        /// The rest of the path (after the data object's name) is added as for DataObject.
        /// </summary>
        public DataObjectHMV(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : base(parent, fc, name)
        {
            AddData(fc, data);
        }

        public DataObjectHMV(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component)
        {
        }
        #endregion
    }
}
