/*
 * Models a data object node that holds nested data objects and data attributes and fills them from
 * '$'-separated paths or MMS structure type descriptions. A path is consumed one segment at a
 * time: the first segment is matched against existing sub data objects, then against attributes,
 * and only when neither matches does the virtual AddNewData hook create a child. Subclasses
 * override that hook to choose between a data object and an attribute. Structure components add
 * only attributes here. GetAllData lists the object, then each sub-object's subtree, then each
 * attribute's subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    public class DataObject : DataModelNode
    {
        #region Properties
        private DataModelNode _parent { get; set; }
        public List<DataObject> SubDataObjects { get; set; }
        public List<DataAttribute> DataAttributes { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// For subclasses; parent and both lists stay unassigned, so a subclass using it must set
        /// them before AddData or GetAllData is called.
        /// </summary>
        protected DataObject()
        {

        }
        /// <summary>
        /// fc is not stored on the object; the constructors that take data or a component pass it
        /// on to the children they create.
        /// </summary>
        public DataObject(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name)
        {
            _parent = parent;
            this.Name = name;
            SubDataObjects = new List<DataObject>();
            DataAttributes = new List<DataAttribute>();
        }

        public DataObject(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : this(parent, fc, name)
        {
            AddData(fc, data);
        }

        public DataObject(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : this(parent, fc, component.componentName.Value)
        {
            AddData(fc, component);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Default creation hook: the new segment always becomes a DataAttribute built with the
        /// remaining path, so this class never creates sub data objects from a path.
        /// </summary>
        protected virtual bool AddNewData(LogicalNodeFunctionalConstraint fc, string Name, string Data)
        {
            DataAttributes.Add(new DataAttribute(this, fc, Name, Data));
            return true;
        }

        public virtual bool AddData(LogicalNodeFunctionalConstraint fc, string data)
        {
            if (data == null) return false;
            if (data.Length == 0) return true;

            List<string> words = data.Split(new[] { '$' }).ToList();
            if (words.Count == 0) return false;

            string Name = words[0];
            // For data "phsA$cVal$mag" Name is "phsA" and NewData is "cVal$mag"; a single segment
            // leaves NewData empty, so the found or created child stops there.
            string NewData = data.Substring(Name.Length == data.Length ? Name.Length : Name.Length + 1);

            //find sub data object
            List<DataObject> objects = SubDataObjects.Where(n => n.Name == Name).ToList();
            // Sub data objects are searched before attributes, so if a name exists in both lists
            // the sub-object receives the path.
            if (objects.Count > 0)
                objects.First().AddData(fc, NewData);
            else
            {
                //find da
                List<DataAttribute> das = DataAttributes.Where(n => n.Name == Name).ToList();
                if (das.Count > 0)
                    das.First().AddData(fc, NewData);
                else //add new data
                {
                    AddNewData(fc, Name, NewData);
                }
            }
            return true;
        }

        public virtual bool AddData(LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
        {
            if (component.componentType.Type == MmsTypeSpecificationType.typeDescription)
            {
                MmsTypeDescription ComponentType = component.componentType.typeDescription;

                if ((ComponentType.Type != MmsTypeDescriptionType.array) && ComponentType.Type == MmsTypeDescriptionType.structure)
                {
                    // Components are matched by name against existing attributes only and merged
                    // into a match; array and non-structure descriptions add nothing.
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

        #region Override Methods
        public override LogicalNode GetLogicalNode()
        {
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

            foreach (var dobj in SubDataObjects)
            {
                output.AddRange(dobj.GetAllData());
            }

            foreach (var da in DataAttributes)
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
