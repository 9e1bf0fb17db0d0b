// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's 3D parts service.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// The host's parametric parts. The stand-in holds no parametric model, so a part's draw
    /// puts no geometry into the draw context.
    /// </summary>
    public sealed class Mc3DPartsManipulator
    {
        public void WorldDraw(IGiWorldDraw worldDraw, Guid partId)
        {
            ArgumentNullException.ThrowIfNull(worldDraw);
        }

        /// <summary>The entity that holds the part; the stand-in holds no parts.</summary>
        public ObjectId GetPartEntityId(Guid partId) => ObjectId.Null;

        /// <summary>The part's meshes; the stand-in holds no parametric model, so there are none.</summary>
        public bool TryConvertToMeshes(Guid partId, out IReadOnlyList<Mesh> meshes)
        {
            meshes = Array.Empty<Mesh>();
            return false;
        }
    }
}
