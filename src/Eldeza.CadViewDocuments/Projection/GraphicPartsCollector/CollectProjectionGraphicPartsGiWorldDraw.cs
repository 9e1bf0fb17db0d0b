/*
 * Acts as a world-draw context that gathers only shell geometry for a projection. Geometry hands
 * out the projection geometry collector. Traits go to a dummy object, while text and block table
 * records are accepted and dropped. Parametric parts are looked up by part id in the concurrent
 * mesh provider, and each cached mesh is fed into the collector as a shell. When the cache has no
 * entry, the miss strategy is told instead.
 */
namespace Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;

using System;
using Eldeza.CadViewEntities;
using Eldeza.ParametricModeling.DataDefinition;
using Eldeza.ParametricModeling.PersistentCaches;
using global::Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Guard = Prisarix.Common.Guard.Guard;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;

internal sealed class CollectProjectionGraphicPartsGiWorldDraw : IGiWorldDraw
{
    private readonly IProjectionGiWorldGeometry _projectionGeometry;
    private readonly IConcurrentParametricMeshesProvider _parametricMeshesProvider;
    private readonly IParametricPartCacheMissStrategy _parametricPartCacheMissStrategy;
    /// <summary>
    /// Sub-entity traits are not needed for collecting shells, so a dummy instance is created once
    /// per draw context.
    /// </summary>
    private readonly IGiSubEntityTraits _subEntityTraits = new DummyGiSubEntityTraits();

    public CollectProjectionGraphicPartsGiWorldDraw(
        IProjectionGiWorldGeometry projectionGeometry,
        IConcurrentParametricMeshesProvider parametricMeshesProvider,
        IParametricPartCacheMissStrategy parametricPartCacheMissStrategy)
    {
        Guard.ThrowIf.Argument.IsNull(projectionGeometry, nameof(projectionGeometry));
        Guard.ThrowIf.Argument.IsNull(parametricMeshesProvider, nameof(parametricMeshesProvider));
        Guard.ThrowIf.Argument.IsNull(parametricPartCacheMissStrategy, nameof(parametricPartCacheMissStrategy));

        _projectionGeometry = projectionGeometry;
        _parametricMeshesProvider = parametricMeshesProvider;
        _parametricPartCacheMissStrategy = parametricPartCacheMissStrategy;
    }

    public IGiWorldGeometry Geometry() => _projectionGeometry;

    public IGiSubEntityTraits SubEntityTraits() => _subEntityTraits;

    public void DrawMText(IMText textCookie)
    {
        // ignore
    }

    /// <summary>
    /// Reports success without drawing anything, so the caller treats the record as handled.
    /// </summary>
    public bool TryDrawBlockTableRecord(OpenCadObjectService openCadObjectService, ObjectId blockTableRecordId) => true;

    public void DrawParametricGraphic(EntityController entityController, Guid partId)
    {
        // On a cache hit, every mesh of the part becomes one Shell call on the collector, going
        // through the IGiGeometry interface.
        if (_parametricMeshesProvider.TryGetMeshes(partId, out ParametricGraphicMeshes paraMeshes))
        {
            foreach (Eldeza.Mesh.Mesh mesh in paraMeshes.Meshes)
            {
                ((IGiGeometry)_projectionGeometry).Shell(mesh.Vertices, mesh.Faces);
            }

            // This return keeps a hit from also being reported as a cache miss.
            return;
        }

        // Only reached when the provider had no meshes for partId, so nothing is drawn for that
        // part here.
        _parametricPartCacheMissStrategy.OnCacheMiss(partId);
    }
}
