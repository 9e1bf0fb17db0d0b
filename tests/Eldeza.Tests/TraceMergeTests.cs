using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace.Merge;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ServerUtils's trace merger, taken from a project opened in the started application, on two straight segments of 3 m of one
/// duct product, the second continuing the first along X: the first is stretched over the second, which is removed;
/// a pair of different systems is refused by the merge preconditions and left as it was.
/// </summary>
public sealed class TraceMergeTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Two_segments_continuing_each_other_merge_into_one_as_long_as_both_and_the_second_is_removed()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var merger = new Factory<IConcurrentTraceMerger>().Create(project);
        var (host, first, second) = InsertSegments(repository, otherSystem: false);
        ProductInstanceId merged = default;

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(merger.TryMerge(first, second, access, out var trace));
            merged = trace.Id;
        }, TransactionDescription.Default));

        using var read = repository.ReadConnection();
        Assert.Equal(first, merged);
        Assert.Equal(first, Assert.Single(NestedInstances(read, host)).Id);
        Assert.Equal((At(0), At(6)), Ends(read, first));
    }

    [Fact]
    public async Task Segments_of_different_systems_are_refused_and_left_as_they_were()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var merger = new Factory<IConcurrentTraceMerger>().Create(project);
        var (host, first, second) = InsertSegments(repository, otherSystem: true);

        Assert.True(repository.TryExecuteTransaction(access => Assert.False(merger.TryMerge(first, second, access, out _)),
            TransactionDescription.Default));

        using var read = repository.ReadConnection();
        Assert.Equal(2, NestedInstances(read, host).Count());
        Assert.Equal((At(0), At(3)), Ends(read, first));
    }

    /// <summary>
    /// Two instances in one host of a straight duct product (a linear volume with its axis and two connection points
    /// 3 m apart along X), the second placed 3 m further on; with <paramref name="otherSystem"/> the second is given a
    /// system of its own.
    /// </summary>
    private static (ProductId Host, ProductInstanceId First, ProductInstanceId Second) InsertSegments(IConcurrentRepository repository,
        bool otherSystem)
    {
        (ProductId, ProductInstanceId, ProductInstanceId) inserted = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var duct = access.NewProduct();
            void Place(Position3D point, Vector3 x, Vector3 z)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                duct.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(point, x, Vector3.YAxis, z));
            }

            Place(At(0), Vector3.ZAxis, -Vector3.XAxis);
            Place(At(3), -Vector3.ZAxis, Vector3.XAxis);
            duct.AddFamilyOrThrow<ILinearVolume>();
            duct.AddFamilyOrThrow<ISpaceGraphicModel>();
            duct.AddFamilyOrThrow<IAxis>();
            var host = access.NewProduct();
            var first = host.NewProductInstance(duct);
            var second = host.NewProductInstance(duct);
            foreach (var segment in new[] { first, second })
            {
                segment.GetPredefinedFamilyOrThrow<IAxis>().EditableFacade().SetProperty(axis => axis.InterpolationPoints, new[] { At(0), At(3) });
            }

            second.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(At(3), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            if (otherSystem)
            {
                second.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>().EditableFacade()
                    .SetProperty(selection => selection.SystemId, access.NewProduct().Id.AsUntyped().DataObjectId);
            }

            inserted = (host.Id, first.Id, second.Id);
        }, TransactionDescription.AddingProduct));
        return inserted;
    }

    /// <summary>
    /// The instances the host holds (a removed instance stays readable by its id, no longer held).
    /// </summary>
    private static IEnumerable<IReadOnlyProductInstance> NestedInstances(IRepositoryReadAccess read, ProductId host)
    {
        Assert.True(read.TryGetProduct(host.ModelId, out var product));
        return ((IReadOnlyProductInstanceComposition)product).NestedInstances;
    }

    /// <summary>
    /// The trace's axis ends in the space it is placed in, rounded to the nanometre.
    /// </summary>
    private static (Position3D, Position3D) Ends(IRepositoryReadAccess read, ProductInstanceId trace)
    {
        Assert.True(read.TryGetProductInstance(trace, out var instance));
        var points = instance.GetPredefinedFacadeOrThrow<IAxis>().InterpolationPoints;
        var transformation = instance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
        return (Round(transformation.Transform(points[0])), Round(transformation.Transform(points[^1])));
    }

    private static Position3D Round(Position3D point) => new(Meter.FromMeter(Math.Round(Meter.ValueInMeter(point.X), 9)),
        Meter.FromMeter(Math.Round(Meter.ValueInMeter(point.Y), 9)), Meter.FromMeter(Math.Round(Meter.ValueInMeter(point.Z), 9)));

    private static Position3D At(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
