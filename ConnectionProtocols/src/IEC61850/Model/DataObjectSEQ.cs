using System.Collections.Generic;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    /// <summary>
    /// A data object whose "c1", "c2" and "c3" components become sub data objects.
    /// </summary>
    public class DataObjectSEQ : DataObjectWithSubDO
    {
        #region Properties
        protected override List<string> ListSubDO => new List<string>()
        {
            "c1",
            "c2",
            "c3"
        };
        #endregion

        #region Constructors
        /// <summary>
        /// Only the name is set here. The data string is not parsed.
        /// </summary>
        public DataObjectSEQ(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : base(parent, fc, name)
        {
        }

        public DataObjectSEQ(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component)
        {
        }
        #endregion
    }
}
