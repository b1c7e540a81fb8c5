using System;
using Torvodex.Alea.NetAPI.Framework;

namespace Torvodex.Alea.NetAPI
{
    /// <summary>
    /// Type
    /// </summary>
    public enum AttributeTableFieldType { 
        /// <summary>
        /// Unknown is 0, so it is what default(AttributeTableFieldType) and any unassigned field
        /// hold. Each value is written out so the numbers stay fixed even if members are reordered
        /// or new ones inserted.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Character fields are the ones whose maximum length IAttributeTableField.Witdh reports.
        /// </summary>
        Character = 1,
        /// <summary>
        /// IAttributeTableField.Decimals only has meaning for Numeric fields.
        /// </summary>
        Numeric = 2,
        Date = 3,
        Logical = 4
    };

    /// <summary>
    /// Alea AttributeTable public interface.
    /// </summary>
    public interface IAttributeTable: IAleaCollectionMember, IObjectBase
    {
        /// <summary>
        /// Gets the dimension that contains this object.
        /// </summary>
        IDimension Dimension { get; }

        /// <summary>
        /// Gets the id of the AttributeTable.
        /// </summary>
        int Id { get; }
        /// <summary>
        /// Gets the number of fields in the AttributeTable.
        /// </summary>
        int FieldCount { get; }
        /// <summary>
        /// Gets the number of records in the AttributeTable.
        /// </summary>
        int RecordCount { get; }
        /// <summary>
        /// Gets the attribute fields for the AttributeTable.
        /// </summary>
        IAttributeTableFields Fields { get; }
    }

    /// <summary>
    /// Public interface of a field of an AttributeTable.
    /// </summary>
    public interface IAttributeTableField : IAleaCollectionMember, IObjectBase
    {
        /// <summary>
        /// Gets the AttributeTableFieldType.
        /// </summary>
        AttributeTableFieldType Type { get; }
        /// <summary>
        /// Gets the number of decimals if type is numeric.
        /// </summary>
        int Decimals { get; }
        /// <summary>
        /// Gets the maximum length of a character attribute.
        /// </summary>
        int Witdh { get; }

        /// <summary>
        /// Gets the AttributeTable that contains the field.
        /// </summary>
        IAttributeTable AttributeTable { get; }
    }
}
