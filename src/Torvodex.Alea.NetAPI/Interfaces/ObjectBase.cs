namespace Torvodex.Alea.NetAPI
{
	#region Usings
	using Torvodex.Alea.NetAPI.Framework;
	#endregion

	/// <summary>
	/// Obtional interface for memebers with a custom tag.
	/// </summary>
	public interface IObjectBase
	{
		/// <summary>
		/// Gets or sets the custom tag of a <see cref="IObjectBase"/> instance.
		/// </summary>
		object Tag { set; get;}

	}
}
