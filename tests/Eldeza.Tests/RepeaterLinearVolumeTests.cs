/*
 * Checks the repeat count of a linear volume segment. A duct whose connection points are 3 m apart
 * is given a linear volume, and its update is run through the commands client. The duct is then
 * inserted by the trace linear segment inserter into a view of a host product, on a 7 m axis along
 * X. The count is read from the inserted segment's prototype family in the same transaction and
 * must be 3.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Reactors.TraceFittings;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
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
/// A linear volume duct without an axis of its own, inserted on given points by Eldeza.Editor.Pipe.Reactors's linear segment inserter, is
/// repeated along the axis by Eldeza.Repeater's repeater: its prototype's count comes from the linear-volume formula
/// (Eldeza.ExpressionEvaluator.CommonFunctions's <c>IntervalsCount</c> over the axis length less the offsets, in steps of the duct's length).
/// </summary>
public sealed class RepeaterLinearVolumeTests : IDisposable
{
    /// <summary>
    /// A fresh temporary folder for each test class instance, removed on Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_linear_volume_segment_inserted_on_points_is_repeated_as_many_times_as_its_length_fits_the_axis()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var inserter = new Factory<IConcurrentTraceLinearSegmentInserter>().Create(project);
        ProductId duct = default, host = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // Adds one connection point to the duct: a component with graphic and connection point
            // families, instanced in the duct at the given point and axes.
            void Place(Position3D point, Vector3 x, Vector3 z)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                product.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(point, x, Vector3.YAxis, z));
            }

            // The ends at 0 m and 3 m along X face opposite ways, which gives the duct a length of
            // 3 m.
            Place(At(0), Vector3.ZAxis, -Vector3.XAxis);
            Place(At(3), -Vector3.ZAxis, Vector3.XAxis);
            product.AddFamilyOrThrow<ILinearVolume>();
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            product.NewProductInstance(graphic);
            duct = product.Id;
            // The host carries only a space graphic model; the segment is inserted into a view
            // made on it.
            var hostProduct = access.NewProduct();
            hostProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            host = hostProduct.Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // The linear volume update must succeed before insertion; a failure fails the test with
        // its error text, and the wait is bounded at 30 s.
        var updated = await client.ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create(duct.ModelId))).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(updated.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        // Set inside the transaction; it stays 0 if the lambda never ran, and the final assertion
        // rejects that.
        uint count = 0;

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(host.ModelId, out var hostProduct));
            Assert.True(access.TryGetProduct(duct.ModelId, out var ductProduct));
            // The answer is not asserted: the duct's connection points do not follow the axis here.
            inserter.TryInsert(new TargetProductInfo(hostProduct, hostProduct.NewView<IProductSpaceDwgView>()), access, ductProduct,
                new TraceAxisPlacement(At(0), At(7), TraceAxisKind.MiddleCenter, null), TraceCenterAxisRoll.Zero, out var segment);
            // The inserter's answer is ignored, but it must still hand back a segment.
            Assert.NotNull(segment);
            // The repeat count is read from the inserted segment's prototype family while the
            // transaction is still open.
            count = segment.GetPredefinedFamilyOrThrow<IPrototype>().Facade().InstancesCount;
        }, TransactionDescription.AddingProduct));

        // 7 m of axis in steps of the duct's 3 m: two whole copies and a shorter last one.
        Assert.Equal(3u, count);
    }

    /// <summary>
    /// A point on the X axis, x metres from the origin.
    /// </summary>
    private static Position3D At(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));

    public void Dispose()
    {
        // A test that failed before the folder was made leaves nothing to delete.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
