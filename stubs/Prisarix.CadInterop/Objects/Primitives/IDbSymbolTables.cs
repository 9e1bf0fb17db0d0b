// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the symbol tables of a drawing database.
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A table of named records.
    /// </summary>
    public interface IDbSymbolTable : ICadDbObject
    {
        /// <summary>
        /// The ids of the table's records in the order they were added, erased ones too unless skipped.
        /// </summary>
        ObjectId[] GetTableRecords(bool skipErased);

        bool Has(string name);

        ObjectId GetAt(string name, bool openErased);
    }

    /// <summary>
    /// The block table; its model space record is the space record.
    /// </summary>
    public interface IDbBlockTable : IDbSymbolTable
    {
        ObjectId SpaceRecordId();
    }

    public interface IDbLayerTable : IDbSymbolTable;

    public interface IDbLineTypeTable : IDbSymbolTable;

    public interface IDbTextStyleTable : IDbSymbolTable;

    /// <summary>
    /// A block: the entities it owns.
    /// </summary>
    public interface IDbBlockTableRecord : ICadDbObject
    {
        System.Collections.Generic.IEnumerable<ObjectId> NewIterator(bool skipErased);
    }

    /// <summary>
    /// A layer: its name and visibility.
    /// </summary>
    public interface IDbLayerTableRecord : ICadDbObject
    {
        string Name { get; }

        bool IsFrozen { get; }

        bool IsOff { get; }

        bool IsPlottable { get; }
    }

    /// <summary>
    /// A dictionary of named objects.
    /// </summary>
    public interface IDbDictionary : ICadDbObject
    {
        bool Has(string name);

        ObjectId GetAt(string name);
    }
}
