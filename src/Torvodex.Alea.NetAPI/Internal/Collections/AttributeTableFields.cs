/*
 * Typed collection of attribute table fields, filled through the loader delegate and parameters
 * given to the base collection.
 */
namespace Torvodex.Alea.NetAPI
{
	internal class AttributeTableFields : AleaCollection<IAttributeTableField>, IAttributeTableFields
	{
		#region Constructors and Finalizers

		public AttributeTableFields( AleaCollection<IAttributeTableField>.DLoader loader, object loaderParams ) :
			base( loader, loaderParams )
		{
		}
		#endregion
	}
}
