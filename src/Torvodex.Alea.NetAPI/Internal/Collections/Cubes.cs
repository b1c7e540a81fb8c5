/*
 * Typed collection of cubes, filled through the loader delegate and parameters given to the base.
 */
namespace Torvodex.Alea.NetAPI
{
	internal class Cubes : AleaCollection<ICube>, ICubes
	{
		#region Constructors and Finalizers

		public Cubes( AleaCollection<ICube>.DLoader loader, object loaderParams ) :
			base( loader, loaderParams )
		{
		}
		#endregion
	}
}
