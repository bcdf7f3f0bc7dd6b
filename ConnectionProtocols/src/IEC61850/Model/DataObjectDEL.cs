/*
 * Data object whose children named phsAB, phsBC and phsCA become sub data objects while every
 * other child becomes a data attribute, whether it is built from a path or from a type
 * description.
 */
using System.Collections.Generic;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    public class DataObjectDEL : DataObjectWithSubDO
    {
        #region Properties
        /// <summary>
        /// Rebuilt on each access; the base constructor reads it, so it must not depend on instance
        /// state.
        /// </summary>
        protected override List<string> ListSubDO => new List<string>()
        {
            "phsAB",
            "phsBC",
            "phsCA"
        };
        #endregion

        #region Constructors
        /// <summary>
        /// The rest of the path (after the data object's name) is added as for DataObject.
        /// </summary>
        public DataObjectDEL(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : base(parent, fc, name)
        {
            AddData(fc, data);
        }

        public DataObjectDEL(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component)
        {
        }
        #endregion
    }
}
