namespace Torvodex.Alea.NetAPI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using IpoApi;
    using ServerApi;

    
    /// <summary>
    /// Wraps one server dimension. Its element, subset and attribute table lists are loaded on
    /// first access and kept for the life of this object. Every loader sends its calls over the
    /// server handle shared with other objects.
    /// </summary>
    internal class Dimension : AleaCollectionMember, IDimension
    {
        Elements _elements;
        Elements _hierarchyElements;
        DimensionInformation _dimensionInformation;
        AttributeTables _attributeTables;
        Subsets _subsets;
        Server _server;
        Store _store;
        Hashtable _attributeCache;

        private bool _cacheAttributeValues = true;

        public Dimension(string name, Server server)
            : base(name)
        {
            _attributeCache = new Hashtable();
            _server = server;
            _store = (Store)server.Store;
        }

        #region Weight
        /// <summary>
        /// CallBegin opens the GetSubElem request, the setters fill it, and the result is read from
        /// the same handle after the call. This order must stay as it is, with no other server call
        /// in between.
        /// </summary>
        public double Weight(string parentName, string childName)
        {
            Ipo.CallBegin(_server.ServerHandle, UniFunction.GetSubElem);
            Ipo.SetDimension(_server.ServerHandle,_name);
            Ipo.SetElement(_server.ServerHandle,parentName);
            Ipo.SetName(_server.ServerHandle,childName);
            IpoEx.Call(_server.ServerHandle);
            return Ipo.GetNValue(_server.ServerHandle);
        }
        #endregion
        #region IDimension Members

        public IDimensionInformation DimensionInformation
        {
            get
            {
                // Created on first access and reused after that.
                if (_dimensionInformation == null)
                {
                    _dimensionInformation = new DimensionInformation(_server.ServerHandle, this);
                }
                return _dimensionInformation;
            }
        }

        public IServer Server
        {
            get 
            {
                return _server; /*notice, we don't need to create a wrapper every time*/ 
            }
        }

        public IStore Store
        {
            get 
            { 
                return _store; /*notice, we don't need to create a wrapper every time*/ 
            }
        }
        /// <summary>
        /// The performance cost in Server-Client architecture of calling attribute values is very high
        /// This causes a significant slowdown on RuleView Evaluations when multiple cells depend on the same attribute value
        /// Hence, the attribute cache flag is provided to enable/disable performance optimization by caching
        /// </summary>

        public bool CacheAttributes
        {
            get
            {
                return _cacheAttributeValues;
            }
            set
            {
                _cacheAttributeValues = value;
            }
        }

        /// <summary>
        /// This replaces the table instead of clearing it. A table handed out earlier by
        /// GetAttributeCache keeps its old entries.
        /// </summary>
        public void ClearAttributeCache()
        {
            _attributeCache = new Hashtable();
        }

        public IElements Elements
        {
            get
            {
                if (_elements == null)
                {
                    // Loads every element. HierarchyElements below loads only the top level.
                    _elements = new Elements(ElementsLoader, ElementLoaderType.All, false);
                }
                return _elements;
            }
        }

        /// <summary>
        /// The Element is built from the handle state that GetElementInfo leaves behind. No other
        /// server call may come between these two lines.
        /// </summary>
        public IElement CreateElement(string name)
        {
            IpoEx.GetElementInfo(_server.ServerHandle, _name, name);
            return new Element(_server.ServerHandle, this);
        }

        public IElements HierarchyElements
        {
            get
            {
                if (_hierarchyElements == null)
                {
                    _hierarchyElements = new Elements(ElementsLoader, ElementLoaderType.Top, true);
                }
                return _hierarchyElements;
            }
        }

        public IAttributeTables AttributeTables
        {
            get
            {
                if (_attributeTables == null)
                {
                    _attributeTables = new AttributeTables(AttributeTablesLoader, null);
                }
                return _attributeTables;
            }
        }

        public ISubsets Subsets 
        {
            get
            {
                if (_subsets == null)
                {
                    _subsets = new Subsets(SubsetsLoader, null);
                }
                return _subsets;
            }
        }

        /// <summary>
        /// Returns the live table, not a copy. After ClearAttributeCache, a reference taken earlier
        /// no longer matches what this dimension uses.
        /// </summary>
        internal Hashtable GetAttributeCache()
	    {
    		return _attributeCache;
	    }

        /// <summary>
        /// parameters must be a boxed ElementLoaderType. Passing null or any other type makes the
        /// unboxing cast throw.
        /// </summary>
        private List<IElement> ElementsLoader(Object parameters)
        {
            Ipo.CallBegin(_server.ServerHandle, UniFunction.BuildSubset);
            Ipo.SetDimension(_server.ServerHandle, _name);
            Ipo.SetFlags(_server.ServerHandle, 2);
            Ipo.SetParam(_server.ServerHandle, 2);
            if ((ElementLoaderType)parameters == ElementLoaderType.Top)
            {
                Ipo.SetId(_server.ServerHandle, ServerConstants.MDS_TOP_LEVEL_IN_SUBSET);
            }
            IpoEx.Call(_server.ServerHandle);

            // The count must be read before GetElementsfromSubset uses the handle again.
            Int32 count = Ipo.GetCount(_server.ServerHandle);
            return IpoEx.GetElementsfromSubset(_server.ServerHandle, count, this);

        }

        private List<IAttributeTable> AttributeTablesLoader(Object parameters)
        {
            // A dimension can have a maximum of three attribute tables.
            List<IAttributeTable> collectionLocal = new List<IAttributeTable>(3);
            // Probes ids 1 to 3. A nonzero CallEnd result skips that id, so the list may have gaps
            // in ids or be empty.
            for (Int32 i = 1; i <= 3; i++)
            {
                Ipo.CallBegin(_server.ServerHandle, UniFunction.AttrGetInfo);
                Ipo.SetDimension(_server.ServerHandle, _name);
                Ipo.SetId(_server.ServerHandle, i);
                if (Ipo.CallEnd(_server.ServerHandle) == 0)
                {
                    collectionLocal.Add(new AttributeTable(this, i, _server.ServerHandle));
                }
            }
            return collectionLocal;
        }
        /// <summary>
        /// On the dimension this function does sent a Selectsubset call with the refname set to "*" because this will get you all subsets 
        /// - in comparison to the name selection (refname empty) that will only get subsets starting with that letter.
        /// 
        /// For each subset returned the id gets set and the fetch subset command is used to get all information back to the client.
        /// This information about the subset is then used to create a new ISubset which then is added to the collection, returned by the ISubsets property. 
        /// 
        /// </summary>
        private List<ISubset> SubsetsLoader(Object parameters)
        {
            Ipo.CallBegin(_server.ServerHandle,UniFunction.SelectSubset);
            Ipo.SetDimension(_server.ServerHandle, _name);
            Ipo.SetRefName(_server.ServerHandle, "*");
            Ipo.SetFlags(_server.ServerHandle, ServerConstants.SST_ALL);
            IpoEx.Call(_server.ServerHandle);
            Int32 count = Ipo.GetCount(_server.ServerHandle);

            // A count of zero gives an empty list, and the loop below does not run.
            List<ISubset> subsetCollection = new List<ISubset>(count);

            //ID starts with 1
            for (Int32 i = 1; i <= count; i++)
            {
                // FetchSubset leaves subset i on the handle, and the Subset constructor reads it
                // at once. The fetch and the construction must stay paired.
                IpoEx.CallId(_server.ServerHandle, UniFunction.FetchSubset, i);
                subsetCollection.Add(new Subset(this, _server.ServerHandle));
            }

            return subsetCollection;
        }
        #endregion
    }
}
