/*
 * Holds a dimension's subsets, each built from the data the server returned for it, and loads a
 * subset's elements only when they are first read. The Subset constructor reads its name, creator,
 * reference name, flags and type from the given handle, so it must run while that handle holds
 * this subset's data. Elements runs ElementsLoader once on first access, and the Elements
 * collection keeps the result.
 */
using System.Collections.Generic;

using Torvodex.Alea.NetAPI.Flat;
using Torvodex.Alea.IpoApi;
using Torvodex.Alea.ServerApi;

namespace Torvodex.Alea.NetAPI
{
	internal class Subsets : AleaCollection<ISubset>, ISubsets {
		public Subsets(DLoader loader, object loaderParams) : base(loader, loaderParams) {}
	}

	internal class Subset : AleaCollectionMember, ISubset {

		#region Member variables
		Dimension _dimension;
		SubsetTypes _type;
		bool _saveResultSet;
		string _referenceName;
		string _createdByUser;

		Elements _elements;
		#endregion
			
		#region Constructor
		public Subset(Dimension dimension, int serverHandle) : base(Ipo.GetLongName(serverHandle)) {
			_createdByUser = Ipo.GetUser(serverHandle);
			_dimension = dimension;

			_referenceName = Ipo.GetRefName(serverHandle);
			// Only the SST_SAVE_RESULT bit of the flags is kept; other flag bits are dropped.
			_saveResultSet = (Ipo.GetFlags(serverHandle) & ServerConstants.SST_SAVE_RESULT) != 0;
			_type = (SubsetTypes)Ipo.GetCType(serverHandle);

		}
	
		#endregion
    
		#region Properties - ISubset Implementation

		public string ReferenceName {
			get {
				return _referenceName;
			}
		}

		public string LongName {
			get {return _name;}
		}

		public string UserName {
			get {
				return _createdByUser;
			}
		}

		public SubsetTypes SubsetType {
			get { return _type; }
		}

		public bool SaveResultSets {
			get { return _saveResultSet; }
		}

		public IDimension Dimension {
			get { return _dimension; }
		}

		public IElements Elements {
			get {
				if (_elements == null) {
					_elements = new Elements(ElementsLoader, null, true);
				}
				return _elements;
			}
		}

		#endregion

		#region Loader methods

		private List<IElement> ElementsLoader(object parameters) {

			// The handle comes from the dimension's server at load time, not from the handle given
			// to the constructor.
			int handle = _dimension.Server.ServerHandle;

			// The call is built in steps: begin BuildSubset, set dimension, reference name and
			// parameter, then run it with IpoEx.Call before the count is read.
			Ipo.CallBegin(handle, UniFunction.BuildSubset);
			Ipo.SetDimension(handle, _dimension.Name);
			Ipo.SetRefName(handle, _referenceName);
			Ipo.SetParam(handle, 2);
			IpoEx.Call(handle);

			//Get element count
			int count = Ipo.GetCount(handle);
			// The count read after the call tells the helper how many elements to read from the
			// handle.
			return IpoEx.GetElementsfromSubset(handle, count, _dimension);
		}
		#endregion
	}
}
