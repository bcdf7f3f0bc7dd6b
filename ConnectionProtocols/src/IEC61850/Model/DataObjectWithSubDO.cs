/*
 * Adds name-based routing to data objects: names listed in the overridable ListSubDO become nested
 * DataObject children, and all other names become DataAttribute children. The routing is applied
 * in two places: in the component constructor when building from an MMS type description, and in
 * the AddNewData override when a path segment matches no existing child. The subclasses here and
 * in the sibling files differ only in the names they list. With the empty base list every child is
 * an attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.MMS;

namespace Connection.Protocols.IEC61850.Model
{
    public class DataObjectWithSubDO : DataObject
    {
        #region Properties
        /// <summary>
        /// A new list on each read; it is read inside the base constructor through virtual
        /// dispatch, so overrides must not rely on anything set in a derived constructor body.
        /// </summary>
        protected virtual List<string> ListSubDO => new List<string>();
        #endregion

        #region Constructors
        protected DataObjectWithSubDO()
        {

        }
        public DataObjectWithSubDO(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name)
            : base(parent, fc, name)
        {

        }

        /// <summary>
        /// Unlike DataObject.AddData, each component is added without checking for an existing
        /// child of the same name.
        /// </summary>
        public DataObjectWithSubDO(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component.componentName.Value)
        {
            if (component.componentType.Type == MmsTypeSpecificationType.typeDescription)
            {
                MmsTypeDescription ComponentType = component.componentType.typeDescription;

                if (ComponentType.Type != MmsTypeDescriptionType.array)
                {
                    if (ComponentType.Type == MmsTypeDescriptionType.structure)
                    {
                        foreach (MmsTypeDescriptionStructureComponent c 
                            in ComponentType.structure.components)
                        {
                            // Listed names become plain DataObjects whose own structure components
                            // all become attributes, so routing applies only at this level.
                            if (ListSubDO.Contains(c.componentName.Value))
                            {
                                DataObject d = new DataObject(this, fc, c);
                                SubDataObjects.Add(d);
                            }
                            else
                            {
                                DataAttribute da = new DataAttribute(this, fc, c);
                                DataAttributes.Add(da);
                            }
                        }
                    }
                    else
                    {
                        // A non-structure, non-array description becomes a single attribute
                        // carrying this object's own name; arrays and non-description
                        // specifications add nothing.
                        DataAttribute da = new DataAttribute(this, fc, component);
                        DataAttributes.Add(da);
                    }
                }
            }
        }
        #endregion

        #region Override Methods
        protected override bool AddNewData(LogicalNodeFunctionalConstraint fc, string Name, string Data)
        {
            if (ListSubDO.Contains(Name))
            {
                // For example, in a WYE object, data "phsA$cVal$mag" creates sub-object phsA with
                // path "cVal$mag", which its base hook turns into attribute cVal holding mag.
                SubDataObjects.Add(new DataObject(this, fc, Name, Data));
            }
            else
            {
                DataAttributes.Add(new DataAttribute(this, fc, Name, Data));
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Routes children phsAHar, phsBHar, phsCHar, neutHar, netHar and resHar to sub data objects;
    /// everything else becomes an attribute.
    /// </summary>
    public class DataObjectHWYE : DataObjectWithSubDO
    {
        protected override List<string> ListSubDO => new List<string>()
        {
            "phsAHar",
            "phsBHar",
            "phsCHar",
            "neutHar",
            "netHar",
            "resHar"
        };

        /// <summary>
        /// The rest of the path (after the data object's name) is added as for DataObject.
        /// </summary>
        public DataObjectHWYE(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : base(parent, fc, name)
        {
            AddData(fc, data);
        }

        public DataObjectHWYE(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component)
        {
        }
    }

    /// <summary>
    /// Routes children phsA, phsB, phsC, neut, net and res to sub data objects; everything else
    /// becomes an attribute.
    /// </summary>
    public class DataObjectWYE : DataObjectWithSubDO
    {
        #region Properties
        protected override List<string> ListSubDO => new List<string>()
        {
            "phsA",
            "phsB",
            "phsC",
            "neut",
            "net",
            "res"
        };
        #endregion

        #region Constructors
        public DataObjectWYE(DataModelNode parent, LogicalNodeFunctionalConstraint fc, string name, string data)
            : base(parent, fc, name)
        {
            AddData(fc, data);
        }

        public DataObjectWYE(DataModelNode parent, LogicalNodeFunctionalConstraint fc, MmsTypeDescriptionStructureComponent component)
            : base(parent, fc, component)
        {
        }
        #endregion
    }
}
