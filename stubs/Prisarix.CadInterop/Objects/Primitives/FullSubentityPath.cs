// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the path to a picked subentity.
using System.Collections.Immutable;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The ids of the objects from the top-level one down to the picked subentity.
    /// </summary>
    public sealed record FullSubentityPath(ImmutableArray<ObjectId> ObjectIds);
}
