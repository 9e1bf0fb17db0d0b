// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the text style table of a drawing database.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// The text style records of a database.
    /// </summary>
    public sealed class DbTextStyleTable : DbSymbolTable, IDbTextStyleTable;
}
