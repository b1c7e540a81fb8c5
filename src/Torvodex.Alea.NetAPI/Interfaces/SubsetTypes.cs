/*
 * Bit flags, each a power of two, so types combine: Public | Static is 9.
 */
using System;

namespace Torvodex.Alea.NetAPI
{
    [Flags]
    public enum SubsetTypes : int
    {
        Public = 1,
        Private = 2,
        AllSubsets = 4,
        Static = 8,
        DataQuery = 16,
        AttributeQuery = 32,
    }
}
