// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the layer table of a drawing database.
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The layers of a database.
    /// </summary>
    public interface IDbLayerTable : IDbSymbolTable;
}
