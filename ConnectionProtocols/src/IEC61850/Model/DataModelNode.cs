/*
 * Builds a tree of data-model nodes in which each node keeps a parent link and answers three
 * queries through it. GetLogicalNode is forwarded up the parents, GetDataReference joins the
 * parent's reference and this node's name with '$', and GetAllData flattens the subtree with each
 * node listed before its children. DataAttribute children are grown either from '$'-separated
 * paths, one segment per level, or from MMS structure type descriptions matched by component name.
 * Both ways merge into an existing child of the same name instead of adding a second one.
 * SetDataType and SetDataValue are empty in DataAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    public abstract class DataModelNode
    {
        public virtual string Name { get; set; }

        protected DataModelNode()
        {
        }

        public abstract LogicalNode GetLogicalNode();

        public abstract string GetDataReference();

        public abstract List<DataModelNode> GetAllData();

        public abstract void SetDataType(GetVariableAccessAttributesResponse getVariableAccessAttributesResponse);

        public abstract void SetDataValue(ReadResponse readResponse);
    }
    public class DataAttribute : DataModelNode
    {
        #region Properties
        /// <summary>
        /// Parent whose reference and logical node this attribute builds on; the constructors store
        /// it as given, so a null parent makes GetLogicalNode and GetDataReference throw.
        /// </summary>
        private DataModelNode _parent { get; set; }
        public LogicalNodeFunctionalConstraint FC { get; set; }
        private MmsTypeDescriptionType Type { get; set; }
        public List<DataAttribute> DataAttributes { get; set; }
        #endregion

        #region Constructors
        public DataAttribute(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name)
        {
            _parent = parent;
            FC = fc;
            this.Name = name;
            DataAttributes = new List<DataAttribute>();
        }

        public DataAttribute(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : this(parent, fc, name)
        {
            // Path beneath this attribute; for example "mag$f" creates child mag, which in turn
            // gets child f.
            AddData(fc, data);
        }

        public DataAttribute(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : this(parent, fc, component.componentName.Value)
        {
            AddData(fc, component);
        }
        #endregion

        #region Methods
        public bool AddData(LogicalNodeFunctionalConstraint fc, string data)
        {
            // A null path is refused with false; an empty path means this node is the end of the
            // path and succeeds with nothing added.
            if (data == null) return false;
            if (data.Length == 0) return true;

            List<string> words = data.Split(new[] { '$' }).ToList();
            if (words.Count == 0) return true;

            string DaName = words[0];
            // Rest of the path after the first segment and its '$': for "mag$f" this is "f", while
            // for a single segment "f" the start index equals the length, giving an empty string
            // that ends the recursion in the child.
            string NewData = data.Substring(DaName.Length == data.Length ? DaName.Length : DaName.Length + 1);

            //find Da in DataAttributes
            List<DataAttribute> das = DataAttributes.Where(d => d.Name == DaName).ToList();
            // An existing child of the same name receives the rest of the path, so paths with a
            // common prefix share nodes; that child keeps the fc it was created with.
            if (das.Count > 0)
                das.First().AddData(fc, NewData);
            //add a new Da as Data Attribute
            else
                DataAttributes.Add(new DataAttribute(this, fc, DaName, NewData));

            return true;
        }

        public bool AddData(LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
        {
            // Only a structure description adds children; arrays, other description types and
            // non-description specifications add nothing, yet the method still returns true.
            if (component.componentType.Type == MmsTypeSpecificationType.typeDescription)
            {
                MmsTypeDescription ComponentType = component.componentType.typeDescription;

                if ((ComponentType.Type != MmsTypeDescriptionType.array) && ComponentType.Type == MmsTypeDescriptionType.structure)
                {
                    foreach (MmsTypeDescriptionStructureComponent c in ComponentType.structure.components)
                    {
                        List<DataAttribute> das = DataAttributes.Where(d => d.Name == c.componentName.Value).ToList();
                        if (das.Count > 0)
                        {
                            das.First().AddData(fc, c);
                        }
                        else
                        {
                            DataAttribute CurDa = new DataAttribute(this, fc, c);
                            DataAttributes.Add(CurDa);
                        }
                    }
                }
            }

            return true;
        }
        #endregion

        #region Override methods
        public override LogicalNode GetLogicalNode()
        {
            return this._parent.GetLogicalNode();
        }

        public override string GetDataReference()
        {
            // For example a parent reference "A$B" and name "mag" give "A$B$mag".
            return string.Format("{0}${1}", this._parent.GetDataReference(), this.Name);
        }

        public override List<DataModelNode> GetAllData()
        {
            List<DataModelNode> output = new List<DataModelNode>();
            output.Add(this);

            foreach (DataAttribute da in DataAttributes)
            {
                output.AddRange(da.GetAllData());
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
