/*
 * Element collections backed by a loader delegate, plus a flattened copy. FlatElements walks a
 * collection once, at construction. It copies the elements, and those of their children when the
 * source allows it, into a plain list, so later lookups do not call a loader.
 */
using System;
using System.Collections.Generic;

using Torvodex.Alea.ServerApi;

namespace Torvodex.Alea.NetAPI
{
    internal class Elements : AleaCollection<IElement>, IElements
    {
        #region Constructor

        /// <summary>
        /// True for an element's parent and child lists; FlatElements passes false, so flattening a
        /// flat list does not descend a second time.
        /// </summary>
        internal bool SearchChildrenWhileMakingFlat
        {
            get { return _searchChildrenWhileMakingFlat; }
        }

        public Elements(DLoader loader, object loaderParams, bool searchChildrenWhileMakingFlat) 
            : base(loader, loaderParams)
        {
            _searchChildrenWhileMakingFlat = searchChildrenWhileMakingFlat;
        } 
        #endregion
        
        #region IElements Members

        
        public IElements FlatHierarchy()
        {
            return new FlatElements(this, ElementType.Unknown);
        }

        public IElements FlatHierarchy(ElementType elementType)
        {
            return new FlatElements(this, elementType);

        }
        #endregion

        private bool _searchChildrenWhileMakingFlat;

    }

    internal class FlatElements : Elements
    {
        #region Constructors
        
        public FlatElements(Elements elements, ElementType elementType)
            : base(null, null, false)
        {
            this._collection = new List<IElement>();
            this.AddElements(elements, elementType);
            this._invalid = false;
        }
        
        #endregion

        #region Private Members
        
        /// <summary>
        /// Pre-order walk: each element is added before its children. The type filter only decides
        /// what is added, and descent continues regardless, so the base children of an excluded
        /// consolidation are still collected. Example: consolidation A with base children B and C,
        /// filtered to Base, gives B and C. An element reached twice is added twice.
        /// </summary>
        private void AddElements(Elements elements, ElementType elementType)
        {
            foreach (Element e in elements)
            {
                if (elementType == ElementType.Unknown || e.ElementType == elementType)
                {
                    this._collection.Add(e);
                }
                if (elements.SearchChildrenWhileMakingFlat)
                {
                    AddElements((Elements) e.Children, elementType);
                }
            }
        }
        
        #endregion

        protected override void Load()
        {
            if (_invalid)
            {
                _invalid = false;
            }
        }

        /// <summary>
        /// Maps names to the first position holding that name, ignoring case, so a repeated element
        /// is found at its first occurrence.
        /// </summary>
        protected override void LoadDictionary()
        {
            this.Load();
            if (this._dictionary == null)
            {
                this._dictionary = new Dictionary<string, int>(this.Count, StringComparer.InvariantCultureIgnoreCase);
                for (int i = 0; i < this._collection.Count; i++)
                {
                    if (!this._dictionary.ContainsKey(this._collection[i].Name))
                    {
                        this._dictionary.Add(this._collection[i].Name, i);
                    }
                }
            }
        }
    }
}
