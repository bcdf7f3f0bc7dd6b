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
        /// Only the name is set here. The data string is not parsed.
        /// </summary>
        public DataObjectHMV(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : base(parent, fc, name)
        {
        }

        public DataObjectHMV(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component)
        {
        }
        #endregion
    }
}
