// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the text style table of a drawing database.
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The text styles of a database.
    /// </summary>
    public interface IDbTextStyleTable : IDbSymbolTable;
}
