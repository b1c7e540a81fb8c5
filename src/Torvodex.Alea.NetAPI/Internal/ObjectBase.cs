namespace Torvodex.Alea.NetAPI
{
	/// <summary>
	/// Base of the Alea automation objects: holds the custom tag.
	/// </summary>
	internal class ObjectBase : IObjectBase
	{
		#region Instance Variables

		private object _tag;

		#endregion

		#region IObjectBase Members

		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		#endregion
	}

	/// <summary>
	/// Base of the named members of an <see cref="AleaCollection{T}"/>.
	/// </summary>
	internal class AleaCollectionMember : ObjectBase, IAleaCollectionMember
	{
		#region Instance Variables

		protected string _name;

		#endregion

		#region Constructors and Finalizers

		/// <summary>
		/// The name is stored as given. A null name makes Name and ToString return null.
		/// </summary>
		public AleaCollectionMember( string name )
		{
			_name = name;
		}

		#endregion

		#region IAleaCollectionMember Members

		public string Name
		{
			get { return _name; }
		}

		public override string ToString()
		{
			return _name;
		}

		#endregion
	}
}
