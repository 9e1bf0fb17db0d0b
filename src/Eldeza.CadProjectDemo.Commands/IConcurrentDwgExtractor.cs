/*
 * Turns one CAD database entity into a list of meshes, using the given converter and faceter
 * settings. The result elements are the Prisarix primitives Mesh type.
 */
using System.Collections.Generic;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadProjectDemo.Commands;

public interface IConcurrentDwgExtractor
{
    IReadOnlyList<Prisarix.CadInterop.Objects.Primitives.Mesh> Extract(
        EntityToMeshConverter entityToMeshConverter,
        ICadDbEntity entity,
        IFaceterSettings faceterSettings);
}
