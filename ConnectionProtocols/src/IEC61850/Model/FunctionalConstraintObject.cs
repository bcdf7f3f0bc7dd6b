/*
 * Groups a logical node's data objects under one functional constraint, naming the node after the
 * constraint's Name. Its reference is therefore the logical node's reference, a '$' and that name.
 * Children come from an MMS structure description, one plain DataObject per component, and
 * GetAllData returns this node followed by each data object's subtree. SetDataType and
 * SetDataValue do nothing.
 */
using System;
using System.Collections.Generic;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    public class FunctionalConstraintObject : DataModelNode
    {
        #region Properties
        private LogicalNode _parent { get; set; }
        public LogicalNodeFunctionalConstraint FC { get; set; }
        public List<DataObject> DataObjects { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// For subclasses; parent, FC, Name and DataObjects stay unset.
        /// </summary>
        protected FunctionalConstraintObject()
        {

        }
        public FunctionalConstraintObject(LogicalNode parent, LogicalNodeFunctionalConstraint fc)
        {
            _parent = parent;
            FC = fc;
            this.Name = FC.Name;
            DataObjects = new List<DataObject>();
        }

        public FunctionalConstraintObject(LogicalNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component) : this(parent, fc)
        {
            if (component.componentType.Type == MmsTypeSpecificationType.typeDescription)
            {
                MmsTypeDescription ComponentType = component.componentType.typeDescription;

                // Each component becomes a plain DataObject, with no name-based sub-object routing
                // and no merging by name; array and non-structure descriptions add no data
                // objects.
                if ((ComponentType.Type != MmsTypeDescriptionType.array) && ComponentType.Type == MmsTypeDescriptionType.structure)
                {
                    foreach (MmsTypeDescriptionStructureComponent c in ComponentType.structure.components)
                    {
                        DataObject d = new DataObject(this, fc, c);
                        DataObjects.Add(d);
                    }
                }
            }
        }
        #endregion

        #region Override methods
        public override LogicalNode GetLogicalNode()
        {
            // Asks the parent LogicalNode for its logical node rather than returning the parent
            // itself, so that class decides the result.
            return this._parent.GetLogicalNode();
        }

        public override string GetDataReference()
        {
            return string.Format("{0}${1}", this._parent.GetDataReference(), this.Name);
        }

        public override List<DataModelNode> GetAllData()
        {
            List<DataModelNode> output = new List<DataModelNode>();
            output.Add(this);

            foreach (DataObject dobj in DataObjects)
            {
                output.AddRange(dobj.GetAllData());
            }

            return output;
        }

        public override void SetDataType(GetVariableAccessAttributesResponse getVariableAccessAttributesResponse)
        {
        }

        public override void SetDataValue(ReadResponse readResponse)
        {
        }
        #endregion
    }
}
