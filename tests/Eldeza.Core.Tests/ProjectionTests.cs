/*
 * Exercises the projection providers through one shared view id: isolated projections are looked
 * up by view and mesh, instance projections by view and instance. Each test builds its own
 * provider, so no cached entries pass from one test to the next; only the static View and Outline
 * are shared, and nothing writes to them. The drawing provider carries the lookup and merge
 * checks, and the export provider the removal of a whole view.
 */
using System;
using System.Collections.Generic;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.Projection: the projection caches as the view entities (Eldeza.CadViewEntities) and the projection coordinators (Eldeza.CadViewDocuments) call them.
/// </summary>
public sealed class ProjectionTests
{
    /// <summary>
    /// One view for all tests; the other view in the first test is built from a fresh instance, so
    /// its id differs from this one.
    /// </summary>
    private static readonly ViewId View = new(NewInstance());

    private static InstanceId NewInstance() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    // A new triangle list each time, as each draw builds its own.
    private static TransformedMesh Triangle(double z) => new(
        new List<Position3D> { new(0d.FromMeter(), 0d.FromMeter(), z.FromMeter()), new(1d.FromMeter(), 0d.FromMeter(), z.FromMeter()), new(0d.FromMeter(), 1d.FromMeter(), z.FromMeter()) },
        new List<int> { 0, 1, 2 },
        TransformationMatrixStruct.Identity);

    /// <summary>
    /// Built from the vertices of its own Triangle(0) call, so the outline shares no list with any
    /// mesh handed to a provider.
    /// </summary>
    private static readonly ConstantList<Polyline3D> Outline = ConstantList.Create(new Polyline3D(Triangle(0).Vertices));

    [Fact]
    public void An_isolated_projection_is_found_again_for_an_equal_mesh_of_the_view_only()
    {
        IConcurrentProjectionProvider provider = new ConcurrentDrawingProjectionProvider();

        // A lookup before any set must miss, so the later hit can only come from
        // SetIsolatedProjection.
        Assert.False(provider.TryGetIsolatedProjection(View, Triangle(0), out _));
        provider.SetIsolatedProjection(View, Triangle(0), Outline);

        // This Triangle(0) is a new object, not the one stored, so the hit shows the key is
        // matched by mesh content rather than by reference.
        Assert.True(provider.TryGetIsolatedProjection(View, Triangle(0), out var found));
        Assert.Equal(Outline, found);
        // z = 1 moves all three vertices off the stored mesh, so the lookup misses even in the
        // same view.
        Assert.False(provider.TryGetIsolatedProjection(View, Triangle(1), out _));
        // The same mesh under another view misses, so entries are kept per view.
        Assert.False(provider.TryGetIsolatedProjection(new ViewId(NewInstance()), Triangle(0), out _));
    }

    [Fact]
    public void Updates_merge_by_instance_and_removal_drops_only_the_named_instances()
    {
        var provider = new ConcurrentDrawingProjectionProvider();
        var (kept, removed) = (NewInstance(), NewInstance());
        // Used as the first value for removed and as the replacing value for kept.
        var fine = new ProjectionWithPrecision(ConstantDictionary<TransformedMesh, ConstantList<Polyline3D>>.Empty, PrecisionRange.MaxRange);

        Assert.Null(provider.GetTopInstanceProjectionWithPrecision(View, kept));
        provider.UpdateProjection(View, new Dictionary<InstanceId, ProjectionWithPrecision> { [kept] = ProjectionWithPrecision.Empty, [removed] = fine });
        // This update names only kept; the assertion below expects kept to hold fine afterwards,
        // so the entry from the first update was replaced.
        provider.UpdateProjection(View, new Dictionary<InstanceId, ProjectionWithPrecision> { [kept] = fine });
        // The list overload drops only the named instances; kept must survive it.
        provider.RemoveProjections(View, new List<InstanceId> { removed });

        Assert.Equal(fine, provider.GetTopInstanceProjectionWithPrecision(View, kept));
        Assert.Null(provider.GetTopInstanceProjectionWithPrecision(View, removed));
    }

    [Fact]
    public void Removing_a_view_drops_its_instance_and_isolated_projections()
    {
        var provider = new ConcurrentExportProjectionProvider();
        var instance = NewInstance();
        provider.UpdateProjection(View, new Dictionary<InstanceId, ProjectionWithPrecision> { [instance] = ProjectionWithPrecision.Empty });
        provider.SetIsolatedProjection(View, Triangle(0), Outline);

        // The overload without instances clears the whole view, and both kinds of entry are
        // checked below.
        provider.RemoveProjections(View);

        Assert.Null(provider.GetTopInstanceProjectionWithPrecision(View, instance));
        Assert.False(provider.TryGetIsolatedProjection(View, Triangle(0), out _));
    }
}
