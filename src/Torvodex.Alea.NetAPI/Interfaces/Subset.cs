/*
 * Declares a read-only subset view: three names, SubsetTypes flags, whether result sets are saved,
 * its dimension and its elements.
 */
namespace Torvodex.Alea.NetAPI
{
    /// <summary>
    /// Represents a subset of a dimension.
    /// </summary>
    public interface ISubset : IAleaCollectionMember, IObjectBase
    {
        string ReferenceName { get; }

        string LongName { get; }

        string UserName { get; }

        SubsetTypes SubsetType { get; }

        bool SaveResultSets { get; }

        IDimension Dimension { get; }

        IElements Elements { get; }
    }
}
