// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the layer table of a drawing database.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// The layer records of a database.
    /// </summary>
    public sealed class DbLayerTable : DbSymbolTable, IDbLayerTable;
}
