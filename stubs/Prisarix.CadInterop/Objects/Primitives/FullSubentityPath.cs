// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the path to a picked subentity.
using System.Collections.Immutable;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The ids of the objects from the top-level one down to the picked subentity.
    /// </summary>
    public sealed record FullSubentityPath(ImmutableArray<ObjectId> ObjectIds)
    {
        /// <summary>
        /// A path to a subentity of a kind, picked by its selection marker.
        /// </summary>
        public FullSubentityPath(ImmutableArray<ObjectId> objectIds, SubentityType type, GsMarker gsMarker)
            : this(objectIds)
        {
            Type = type;
            GsMarker = gsMarker;
        }

        /// <summary>
        /// The kind of the subentity.
        /// </summary>
        public SubentityType Type { get; }

        /// <summary>
        /// The selection marker the subentity was drawn with.
        /// </summary>
        public GsMarker GsMarker { get; }
    }
}
