// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the line type table of a drawing database.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// The line type records of a database.
    /// </summary>
    public sealed class DbLineTypeTable : DbSymbolTable, IDbLineTypeTable;
}
