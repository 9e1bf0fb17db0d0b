// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the line type table of a drawing database.
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The line types of a database.
    /// </summary>
    public interface IDbLineTypeTable : IDbSymbolTable;
}
