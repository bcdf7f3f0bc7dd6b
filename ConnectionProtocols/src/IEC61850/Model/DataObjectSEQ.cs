/*
 * Data object whose children c1, c2 and c3 are built as sub data objects and whose other children
 * are built as data attributes, from either a path or a type description.
 */
using System.Collections.Generic;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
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
        /// The rest of the path (after the data object's name) is added as for DataObject.
        /// </summary>
        public DataObjectSEQ(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : base(parent, fc, name)
        {
            AddData(fc, data);
        }

        /// <summary>
        /// The base constructor walks the component's structure and applies the c1, c2, c3 routing
        /// itself, so no further step is needed here.
        /// </summary>
        public DataObjectSEQ(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component)
        {
        }
        #endregion
    }
}
