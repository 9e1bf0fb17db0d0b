// Stand-in for the CAD host's interop library (Prisarix.CadInterop): one selected object.
using System.Collections.Immutable;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A selected object and the paths to the subentities (nested objects) picked in it; a
    /// top-level pick has none.
    /// </summary>
    public sealed record SelectionItem(ObjectId Id, ImmutableList<FullSubentityPath> SubentityPaths);
}
