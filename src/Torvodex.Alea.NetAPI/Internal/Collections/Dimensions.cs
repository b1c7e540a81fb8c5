/*
 * Typed collection of dimensions, filled through the loader delegate and parameters given to the
 * base.
 */
namespace Torvodex.Alea.NetAPI
{
	internal class Dimensions : AleaCollection<IDimension>, IDimensions
	{
		#region Constructors and Finalizers

		public Dimensions( AleaCollection<IDimension>.DLoader loader, object loaderParams ) :
			base( loader, loaderParams )
		{
		}

		#endregion
	}
}
