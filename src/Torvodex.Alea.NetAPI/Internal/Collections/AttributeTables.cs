/*
 * Names the attribute-table collection type; all loading and lookup come from AleaCollection with
 * the loader passed in.
 */
namespace Torvodex.Alea.NetAPI
{
	internal class AttributeTables : AleaCollection<IAttributeTable>, IAttributeTables
	{
		#region Constructors and Finalizers

		public AttributeTables( AleaCollection<IAttributeTable>.DLoader loader, object loaderParams ) :
			base( loader, loaderParams )
		{
		}
		#endregion
	}
}
