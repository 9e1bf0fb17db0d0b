using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Reactors.TraceFittings;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ServerUtils.Trace;
using Eldeza.Ventilation.Commands;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ServerUtils's joint element inserter, taken from a project opened in the started application, as Eldeza.Editor.Pipe.Reactors's segment inserter
/// hands it a fitting at the end of the segment inserted last: an elbow at a 3 m duct segment's end (the connection
/// Eldeza.Editor.Pipe.Reactors's connection point provider gives) is put in the model, and the segment's axis is shortened so that its end
/// meets the elbow's inlet. A fitting whose inlet lies further back than the segment is long is refused (nothing is
/// created); one whose inlet lies just as far back takes the segment up (the segment is removed).
/// </summary>
public sealed class JointElementInsertionTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_elbow_at_a_segment_s_end_is_put_in_the_model_and_the_segment_is_shortened_to_its_inlet()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, products) = await CreateProducts(project);
        var inserter = new Factory<IConcurrentJointElementInserter>().Create(project);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var (target, segment, end) = InsertSegment(project, access, products);

            Assert.True(inserter.TryInsert(target, access, Elbow(products.Elbow, 2.7), end, out var elbow));

            Assert.Contains(elbow.Id, target.Product.NestedInstances.Select(instance => instance.Id));
            Assert.True(elbow.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation.Translation.Equals(At(2.7), Distance.Epsilon.Meter));
            Assert.True(AxisEnd(segment).Equals(At(2.7), Distance.Epsilon.Meter), AxisEnd(segment).ToString());
        }, TransactionDescription.AddingProduct));
    }

    [Fact]
    public async Task A_fitting_further_back_than_the_segment_is_long_is_refused_and_one_just_as_far_back_takes_the_segment_up()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, products) = await CreateProducts(project);
        var inserter = new Factory<IConcurrentJointElementInserter>().Create(project);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var (target, segment, end) = InsertSegment(project, access, products);

            Assert.False(inserter.TryInsert(target, access, Elbow(products.Elbow, -0.5), end, out var refused));
            Assert.Null(refused);
            Assert.Equal(new[] { segment.Id }, target.Product.NestedInstances.Select(instance => instance.Id));

            Assert.True(inserter.TryInsert(target, access, Elbow(products.Elbow, 0), end, out var elbow));
            Assert.Equal(new[] { elbow.Id }, target.Product.NestedInstances.Select(instance => instance.Id));
        }, TransactionDescription.AddingProduct));
    }

    /// <summary>
    /// A 3 m duct along X (a linear volume updated between its two connection points by Eldeza.Ventilation.CommandHandlers's handler) with the axis a
    /// trace is fitted by, an elbow and a host product with a view.
    /// </summary>
    private static async Task<(IConcurrentRepository, (ProductId Trace, ProductId Elbow, ProductId Host, ViewId View))> CreateProducts(
        ILifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId duct = default, elbow = default, host = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            Point(access, product, At(0), Vector3.ZAxis, -Vector3.XAxis);
            Point(access, product, At(3), -Vector3.ZAxis, Vector3.XAxis);
            product.AddFamilyOrThrow<ILinearVolume>();
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            product.AddFamilyOrThrow<IAxis>();
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            product.NewProductInstance(graphic);
            duct = product.Id;

            var fitting = access.NewProduct();
            fitting.AddFamilyOrThrow<ISpaceGraphicModel>();
            Point(access, fitting, At(0), Vector3.YAxis, -Vector3.XAxis);
            Point(access, fitting, new Position3D(Meter.FromMeter(0.3), Meter.FromMeter(0.3), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis);
            elbow = fitting.Id;

            var hostProduct = access.NewProduct();
            host = hostProduct.Id;
            view = hostProduct.NewView<IProductSpaceDwgView>().Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var updated = await client.ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create(duct.ModelId))).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(updated.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        return (repository, (duct, elbow, host, view));
    }

    /// <summary>
    /// The trace's segment from the origin to 3 m along X in the host, and its end's connection as Eldeza.Editor.Pipe.Reactors's provider gives it.
    /// </summary>
    private static (TargetProductInfo, IProductInstance, ConnectionForJointElement) InsertSegment(ILifetime project,
        RepositoryWriteAccess access, (ProductId Trace, ProductId Elbow, ProductId Host, ViewId View) products)
    {
        Assert.True(access.TryGetProduct(products.Host.ModelId, out var host));
        Assert.True(access.TryGetProduct(products.Trace.ModelId, out var trace));
        Assert.True(access.TryGetProductView(products.View, out var view));
        var segment = host.NewProductInstance(trace);
        segment.GetPredefinedFamilyOrThrow<IAxis>().EditableFacade().SetProperty(axis => axis.InterpolationPoints, new[] { At(0), At(3) });
        var provider = new Factory<IConcurrentTraceConnectionPointProvider>().Create(project);
        Assert.True(provider.TryGetFromLinearSegment(segment, TraceAxisKind.MiddleCenter, At(3), access.ReadAccess, out var end));
        Assert.NotNull(end.ConnectionForJointElement);
        return (new TargetProductInfo(host, view), segment, end.ConnectionForJointElement);
    }

    /// <summary>
    /// The elbow's joint element placed with its inlet (facing back along X) at <paramref name="inlet"/> and its
    /// outlet 0.3 m on and 0.3 m aside (facing Y).
    /// </summary>
    private static JointElement Elbow(ProductId elbow, double inlet)
    {
        var size = Length.CreateOrThrow(Meter.FromMeter(0.2));
        ConnectionPointParameters Side(Position3D at, Vector3 x, Vector3 z) =>
            new(new TransformationMatrix(at, x, z.CrossProduct(x), z), PipeProfileType.Ellipse, size, size, 0);
        return new JointElement(elbow, Angle.HalfPi, Translation(inlet), Side(At(inlet), Vector3.YAxis, -Vector3.XAxis),
            Side(new Position3D(Meter.FromMeter(inlet + 0.3), Meter.FromMeter(0.3), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis),
            Distance.Zero);
    }

    /// <summary>
    /// A connection point of <paramref name="product"/>: its origin and its Z axis pointing out of the product.
    /// </summary>
    private static void Point(RepositoryWriteAccess access, IProduct product, Position3D at, Vector3 x, Vector3 z)
    {
        var component = access.NewProduct();
        component.AddFamilyOrThrow<ISpaceGraphicModel>();
        component.AddFamilyOrThrow<ISpaceConnectionPoint>();
        product.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
            .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(at, x, z.CrossProduct(x), z));
    }

    private static Position3D AxisEnd(IProductInstance segment) =>
        segment.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation
            .Transform(segment.GetPredefinedFamilyOrThrow<IAxis>().Facade().InterpolationPoints[^1]);

    private static TransformationMatrix Translation(double x) => new(At(x), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

    private static Position3D At(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
