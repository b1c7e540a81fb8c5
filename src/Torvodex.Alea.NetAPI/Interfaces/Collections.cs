namespace Torvodex.Alea.NetAPI
{
	/// <summary>
	/// Public interface for the dimensions of a server or a cube.
	/// </summary>
	public interface IDimensions : IAleaCollection<IDimension>
	{
	}

	/// <summary>
	/// Public interface for the cubes of a server.
	/// </summary>
	public interface ICubes : IAleaCollection<ICube>
	{
	}

	/// <summary>
	/// Public interface for the subsets of a dimension.
	/// </summary>
	public interface ISubsets : IAleaCollection<ISubset>
	{
	}

	/// <summary>
	/// Public interface for the attribute tables of a dimension.
	/// </summary>
	public interface IAttributeTables : IAleaCollection<IAttributeTable>
	{
	}

	/// <summary>
	/// Public interface for the fields of an attribute table.
	/// </summary>
	public interface IAttributeTableFields : IAleaCollection<IAttributeTableField>
	{
	}
}
