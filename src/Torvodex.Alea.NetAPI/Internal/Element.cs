/*
 * Represents one element of a dimension, built from what a server handle holds when it is
 * constructed. Its parent list, child list and information object are created on first use and
 * then kept. Each list holds a loader delegate that queries the server for this element when it
 * runs. Attribute reads and writes go to the server through the dimension's handle. When the
 * dimension caches attributes, they also pass through a cache taken from the dimension and keyed
 * by element, table and field name.
 */
using System;
using System.Collections.Generic;

using Torvodex.Alea.IpoApi;
using Torvodex.Alea.ServerApi;

namespace Torvodex.Alea.NetAPI
{
    internal class Element : AleaCollectionMember, IElement
    {
        private Dimension _dimension;

        private ElementInformation _elementInformation;

        private Elements _parents;

        private Elements _children;

        #region Constructor

        private ElementType _type;

        public ElementType ElementType
        {
            get { return _type; }
        }

        private Int32 _level;


        public Int32 ElementLevel
        {
            get { return _level; }
        }
        
        /// <summary>
        /// Name, type code and level are all read from the handle as it stands when the constructor
        /// runs; a type code other than N, C, S or R throws.
        /// </summary>
        public Element(int serverHandle, Dimension dimension) 
            : base(Ipo.GetName(serverHandle))
        {
            this._dimension = dimension;
            switch (Ipo.GetCType(serverHandle))
            {
                case 'N':
                    this._type = ElementType.Base;
                    break;
                case 'C':
                    this._type = ElementType.Consolidation;
                    break;
                case 'S':
                    this._type = ElementType.Text;
                    break;
                case 'R':
                    this._type = ElementType.Rule;
                    break;
                default:
                    throw new AleaException("Internal error - unknown element type");
            }
            this._level = Ipo.GetLevel(serverHandle);
        }

        public IDimension Dimension
        {
            get { return _dimension; }
        }

        /// <summary>
        /// Created once and kept; passing true lets FlatHierarchy descend into each child's own
        /// children.
        /// </summary>
        public IElements Children
        {
            get {
                if (this._children == null)
                {
                    Elements.DLoader childLoader = new Elements.DLoader(this.ChildrenLoader);
                    this._children = new Elements(childLoader, ElementLoaderType.Children, true);
                }
                return _children; 
            }
        }

        public IElements Parents
        {
            get
            {
                if (this._parents == null)
                {
                    Elements.DLoader parentLoader = new Elements.DLoader(this.ParentsLoader);
                    this._parents = new Elements(parentLoader, ElementLoaderType.Parents, true);
                }
                return _parents;
            }
        }

        public IElementInformation ElementInformation
        {
            get
            {
                if (this._elementInformation == null)
                {
                    this._elementInformation = new ElementInformation(this);
                }
                return _elementInformation; 
            }
        }

        /// <summary>
        /// Cache key example: element Jan, table Main and field Color give "Jan#Main#Color", with
        /// the table name taken from the field. On a cache hit the getter returns without a server
        /// call; on a miss it asks the server and adds the result to the cache.
        /// </summary>
        public object this[IAttributeTable table, IAttributeTableField field]
        {
            get
            {
                if (field == null)
                {
                    throw new ArgumentNullException("field");
                }
                string key = null;
                if (this._dimension.CacheAttributes)
                {
                    key = this._name + "#" + field.AttributeTable.Name + "#" + field.Name;
                    if (this._dimension.GetAttributeCache().ContainsKey(key))
                    {
                        return this._dimension.GetAttributeCache()[key];
                    }
                }
                IpoEx.SetAttributeAddress(_dimension.Server.ServerHandle, UniFunction.AttrGetField, _name, field);
                IpoEx.Call(_dimension.Server.ServerHandle);
                Object rslt =  IpoEx.GatAttributeValue(_dimension.Server.ServerHandle, field.Type);
                if (this._dimension.CacheAttributes)
                {
                    _dimension.GetAttributeCache().Add(key, rslt);
                }
                return rslt;
            }
            set
            {
                if (field == null)
                {
                    throw new ArgumentNullException("field");
                }
                IpoEx.SetAttributeAddress(_dimension.Server.ServerHandle, UniFunction.AttrPutField, _name, field);
                IpoEx.SetAttributeValue(_dimension.Server.ServerHandle, value, field);
                IpoEx.Call(_dimension.Server.ServerHandle);
                // The setter writes to the server first and then overwrites the cache entry, so a
                // later read returns the value just set.
                if (this._dimension.CacheAttributes)
                {
                    string key = this._name + "#" + field.AttributeTable.Name + "#" + field.Name;
                    this._dimension.GetAttributeCache()[key] = value;
                }
            }
        }

        /// <summary>
        /// Resolves the table by its position among the dimension's attribute tables and the field
        /// by name, then uses the table-and-field indexer.
        /// </summary>
        public object this[int tableIndex, string fieldName]
        {
            get
            {
                IAttributeTable table = _dimension.AttributeTables[tableIndex];
                IAttributeTableField field = table.Fields[fieldName];
                return this[table, field];
            }
            set
            {
                IAttributeTable table = _dimension.AttributeTables[tableIndex];
                IAttributeTableField field = table.Fields[fieldName];
                this[table, field] = value;
            }
        }

        #endregion

        /// <summary>
        /// Loads this element's info first, then has IpoEx.GetElements build the children using the
        /// count from that info and a delegate that requests sub-elements starting from a given
        /// index.
        /// </summary>
        private List<IElement> ChildrenLoader(Object parameters)
        {
            int serverHandle = _dimension.Server.ServerHandle;
            IpoEx.GetElementInfo(serverHandle, this._dimension.Name, this._name);
            return IpoEx.GetElements(serverHandle, 
                delegate(int fromIndex)
                {
                    IpoEx.CallDimensionNameId(serverHandle, UniFunction.GetMultipleSubElems2, this._dimension.Name, this._name, fromIndex);
                },
                Ipo.GetCount(serverHandle), this._dimension);
        }

        private List<IElement> ParentsLoader(Object parameters)
        {
            int serverHandle = _dimension.Server.ServerHandle;
            IpoEx.GetElementInfo(serverHandle, this._dimension.Name, this._name);
            int count = Ipo.GetParentsCount(serverHandle);
            List<IElement> elements = new List<IElement>(count);
            // Parent positions run from 1 up to and including the count; a parent whose flags have
            // bit 0x0080 set is left out, so the list can be shorter than the count.
            for (int i = 1; i <= count; i++)
            {
                IpoEx.CallDimensionElementId(serverHandle, UniFunction.GetParentElem, _dimension.Name, _name, i);
                if((Ipo.GetFlags(serverHandle) & 0x0080) == 0)
                {
                    elements.Add(new Element(serverHandle, this._dimension));
                }
            }
            return elements;
        }


    }
}
