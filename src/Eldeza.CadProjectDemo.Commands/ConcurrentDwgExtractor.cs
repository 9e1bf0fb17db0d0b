/*
 * Turns one CAD entity into meshes with the given faceter settings and keeps only meshes that have
 * vertices. Block references go through Convert, which may return several meshes. Any other entity
 * goes through TryConvert and yields at most one mesh. The result is an empty list when nothing
 * converts.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;
using Prisarix.Extensions;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgExtractor : IConcurrentDwgExtractor
{
    private readonly ILogger _logger;

    public ConcurrentDwgExtractor(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
    }

    public IReadOnlyList<Prisarix.CadInterop.Objects.Primitives.Mesh> Extract(
        EntityToMeshConverter entityToMeshConverter,
        ICadDbEntity entity,
        IFaceterSettings faceterSettings)
    {
        Guard.ThrowIf.Argument.IsNull(entity);
        Guard.ThrowIf.Argument.IsNull(faceterSettings);

        var result = new List<Prisarix.CadInterop.Objects.Primitives.Mesh>();

        if (entity is IDbBlockReference blockReference)
        {
            _logger.Verbose("Object {Id} is block reference", entity.ObjectId);

            // All meshes from the block reference are added; empty ones are removed at the end.
            var meshes = entityToMeshConverter.Convert(blockReference, faceterSettings);
            result.AddRange(meshes);
        }
        else
        {
            // A failed conversion adds nothing and isn't logged.
            if (entityToMeshConverter.TryConvert(entity, faceterSettings, out var mesh))
            {
                _logger.Verbose("Mesh added for object {Id}", entity.ObjectId);
                result.Add(mesh);
            }
        }

        // Meshes with no vertices are dropped, so an entity whose only mesh is empty gives an
        // empty list.
        return result.Where(m => !m.Vertices.IsEmpty()).ToList();
    }
}
