/*
 * Checks three view-drawing rules that need no project. A viewport clipper keeps only the meshes
 * reaching the viewport rectangle. A filtered projection builder drops every instance named in any
 * added filter. Each model line type converts to a platform line type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Projection;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ModelLineType = Eldeza.ModelsRepository.BasicData.Common.Enums.LineType;
using CadLineType = Eldeza.CadPlatform.Drawing.LineType;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments: the rules a view's drawing rests on: which meshes a viewport keeps, which instances a filtered
/// projection keeps, and the line type a model line type is drawn with.
/// </summary>
public sealed class ViewProjectionTests
{
    /// <summary>
    /// Each call makes a fresh model and object id, so no two instances share an id.
    /// </summary>
    private static InstanceId NewInstance() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// A right triangle in the Z 0 plane with 1 m legs along X and Y, starting at x; Triangle(10)
    /// spans x 10 to 11.
    /// </summary>
    private static TransformedMesh Triangle(double x) => new(
        new List<Position3D> { new(x.FromMeter(), 0d.FromMeter(), 0d.FromMeter()), new((x + 1).FromMeter(), 0d.FromMeter(), 0d.FromMeter()), new(x.FromMeter(), 1d.FromMeter(), 0d.FromMeter()) },
        new List<int> { 0, 1, 2 },
        TransformationMatrixStruct.Identity);

    [Fact]
    public void A_viewport_keeps_the_meshes_reaching_it_and_drops_instances_left_without_any()
    {
        var (inside, outside) = (NewInstance(), NewInstance());
        // The second argument, 3, matches the three meshes given in all.
        var parts = new ProjectionGraphicParts(ConstantList.Create(
            new ShellEntitiesInfo(inside, new List<TransformedMesh> { Triangle(0), Triangle(10) }, PrecisionRange.MaxRange),
            new ShellEntitiesInfo(outside, new List<TransformedMesh> { Triangle(20) }, PrecisionRange.MaxRange)), 3);
        // With an identity transformation the viewport covers -1..2 m in X and Y. Triangle(0) lies
        // inside it, while Triangle(10) and Triangle(20) fall outside, so the outside instance is
        // left with no mesh.
        var viewport = new ViewportCullingParameters(TransformationMatrix.Identity,
            new Position2D((-1d).FromMeter(), (-1d).FromMeter()), new Position2D(2d.FromMeter(), 2d.FromMeter()));

        var clipped = new ConcurrentShellEntitiesViewportClipper().Clip(parts, viewport, CancellationToken.None);

        // An instance left without meshes vanishes from Meshes, and TotalMeshCount counts only the
        // kept meshes.
        Assert.Equal(1, clipped.Meshes.Count);
        var kept = clipped.Meshes[0];
        Assert.Equal(inside, kept.Id);
        Assert.Equal(Triangle(0), Assert.Single(kept.Meshes));
        Assert.Equal(1, clipped.TotalMeshCount);
    }

    [Fact]
    public void A_filtered_projection_drops_the_instances_of_any_filter()
    {
        var (a, b, c) = (NewInstance(), NewInstance(), NewInstance());
        var builder = new FilteredProjectionBuilder(ConstantDictionary.Create(
            (a, ProjectionWithPrecision.Empty), (b, ProjectionWithPrecision.Empty), (c, ProjectionWithPrecision.Empty)));
        builder.AddFilter(ConstantSet.Create(a));
        // An empty filter removes nothing, so only a and c are dropped.
        builder.AddFilter(ConstantSet.Create<InstanceId>());
        builder.AddFilter(ConstantSet.Create(c));

        Assert.Equal(new[] { b }, builder.Build().Keys);
    }

    [Fact]
    public void Each_model_line_type_is_drawn_with_its_own_platform_line_type()
    {
        // The values are compared in the order Enum.GetValues returns them. The model enum must
        // therefore have exactly these four values, each mapped to the platform value at the same
        // position.
        Assert.Equal(
            new[] { CadLineType.Continuous, CadLineType.DashedLine, CadLineType.ChainThinLine, CadLineType.ChainThickLine },
            Array.ConvertAll(Enum.GetValues<ModelLineType>(), LineTypeConverter.Convert));
    }
}
