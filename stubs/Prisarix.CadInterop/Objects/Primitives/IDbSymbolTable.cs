// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a symbol table of a drawing database.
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

        ObjectId GetAt(string name) => GetAt(name, false);

        /// <summary>Whether the record of the id is one of the table's, not erased.</summary>
        bool Has(ObjectId id) => System.Array.IndexOf(GetTableRecords(true), id) >= 0;
    }
}
