/*
 * Checks the repeat-along-axis command end to end, and the instance comparer the repeater relies
 * on. The first test builds a host product with a straight 10 m axis and a Fan instance 2 m along
 * it and 1 m to the side. It sends the command through the project's command client, then sets a 3
 * m spacing on the repeater that was made and reads back the repeater and its copies. The second
 * test sends the command with an empty selection and a default view id, and expects a failure that
 * it can read. The third test compares instances inside a transaction. Each test starts its own
 * application over a fresh temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.TraceAxis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.Repeater;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// A product repeated along an axis: Eldeza.Editor.Basic.Events's repeat along axis command, sent through the open project's command bus, is
/// answered by Eldeza.Editor.Basic.Reactors's handler, which makes the repeater by Eldeza.Repeater's provider and places it by Eldeza.Repeater's configurator (Eldeza.Geometry's
/// nearest axis point); the copies follow the repeater's formulas (Eldeza.ExpressionEvaluator.CommonFunctions's axis functions). And Eldeza.Repeater's instance comparer,
/// as the provider gets it: an existing repeater is reused for an instance only when its nested instance is of the same
/// product.
/// </summary>
public sealed class RepeaterTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new class instance for each test, so each test gets its own folder under the
    /// temp path, and Dispose removes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_selected_product_instance_is_repeated_along_its_product_s_axis_from_the_axis_point_nearest_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // These ids are assigned inside the transaction lambda and used after it, so they start at
        // their defaults.
        ModelId host = default;
        ViewId view = default;
        ProductInstanceId selected = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // With linear interpolation through (0,0) and (10,0), the axis is a straight 10 m
            // segment along X.
            product.AddFamilyOrThrow<IAxis>().EditableFacade()
                .SetProperty(axis => axis.TraceSegmentInterpolation, TraceSegmentInterpolation.Linear)
                .SetProperty(axis => axis.InterpolationPoints, new[] { At(0, 0), At(10, 0) });
            var fan = access.NewNamedProduct("Fan", null);
            fan.AddFamilyOrThrow<ISpaceGraphicModel>();
            var instance = product.NewProductInstance(fan);
            // Translating the instance to (2,1) puts it 1 m off the axis, beside the axis point at
            // x = 2.
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(At(2, 1), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            (host, view, selected) = (product.Id.ModelId, product.NewView<IProductSpaceDwgView>().Id, instance.Id);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // The command names the host, a one-item selection and the view; WaitAsync fails the test
        // with a TimeoutException if no answer arrives within 30 s.
        var result = await client.ExecuteCommandAsync(new RepeatAlongAxisCommand(host, ConstantSet.Create(selected), view)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var output));
        Assert.True(output.IsSuccessful, output.ErrorMessage);
        // The repeater is now the host's only nested instance, so Single finds it, and its spacing
        // is set to 3 m in a second transaction.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(host, out var product));
            ((IProductInstanceComposition)product).NestedInstances.Single().GetPredefinedFamilyOrThrow<IRepeatAlongAxisParameters>().EditableFacade()
                .SetProperty(parameters => parameters.DistanceBetweenElements, Length.CreateOrThrow(Meter.FromMeter(3)));
        }, TransactionDescription.AddingProduct));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(host, out var product));
        // The host holds just the repeater; the copies are nested inside the repeater rather than
        // in the host.
        var repeater = Assert.Single(((IReadOnlyProductInstanceComposition)product).NestedInstances);
        Assert.True(repeater.TryGetPredefinedFacade<IAxis>(out var axis));
        Assert.True(repeater.TryGetPredefinedFacade<IRepeatAlongAxisParameters>(out var parameters));
        // The axis point nearest (2,1) on the X axis is x = 2, so the repeater's axis begins 2 m
        // in.
        Assert.Equal(Distance.CreateOrThrow(Meter.FromMeter(2)), axis.BeginOffset);
        // The repeater's own translation is (0,1), the instance's 1 m offset from the axis. It is
        // compared within Meter.Epsilon, and the matrix text is shown on failure.
        Assert.True(At(0, 1).Equals(parameters.Transformation.Translation, Prisarix.Common.InternationalSystemOfUnits.Meter.Epsilon), parameters.Transformation.ToString());
        var copies = repeater.NestedInstances.Select(copy => copy.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation.Translation).ToList();
        // From the nearest point (2 m) every 3 m, the last copy kept at the axis end: 2, 5, 8 and 10 m, each 1 m off the axis.
        Assert.True(copies.Select(copy => copy.X.ValueInMeter()).SequenceEqual(new[] { 2.0, 5, 8, 10 }, new Near())
            && copies.All(copy => Math.Abs(copy.Y.ValueInMeter() - 1) < 1e-6), string.Join(", ", copies));
    }

    [Fact]
    public async Task A_repeat_on_a_view_the_project_does_not_hold_reports_why_it_failed()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ModelId host = default;
        // Only a bare host product is made; no view is added to the project.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(
            access => host = access.NewProduct().Id.ModelId, TransactionDescription.AddingProduct));

        // An empty selection and default(ViewId) name no view the project holds.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new RepeatAlongAxisCommand(host, ConstantSet.Create<ProductInstanceId>(), default(ViewId))).WaitAsync(TimeSpan.FromSeconds(30));

        // The failure comes back as an output with IsSuccessful false and a non-empty message, not
        // as an exception.
        Assert.True(result.TryGetOutput(out var output));
        Assert.False(output.IsSuccessful);
        Assert.NotEmpty(output.ErrorMessage);
    }

    [Fact]
    public async Task Instances_of_one_product_match_for_a_repeater_and_instances_of_two_products_do_not()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var comparer = new Factory<IProductInstanceComparer>().Create(project);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // Both products carry a space graphic model family, so the instances differ only in
            // the product they nest.
            var (fan, valve) = (access.NewNamedProduct("Fan", null), access.NewNamedProduct("Valve", null));
            fan.AddFamilyOrThrow<ISpaceGraphicModel>();
            valve.AddFamilyOrThrow<ISpaceGraphicModel>();
            var host = access.NewProduct();
            // All three instances share one host: first and second nest Fan, and other nests
            // Valve.
            var (first, second, other) = (host.NewProductInstance(fan), host.NewProductInstance(fan), host.NewProductInstance(valve));

            // The comparer is called inside the transaction, on the editable instances just made.
            Assert.True(comparer.AreProductInstancesEqual(first, second));
            Assert.False(comparer.AreProductInstancesEqual(first, other));
        }, TransactionDescription.AddingProduct));
    }

    /// <summary>
    /// Treats two doubles as equal when they differ by less than 1e-6. The constant hash code keeps
    /// values that are near each other in one bucket for any consumer that hashes.
    /// </summary>
    private sealed class Near : System.Collections.Generic.IEqualityComparer<double>
    {
        public bool Equals(double x, double y) => Math.Abs(x - y) < 1e-6;

        public int GetHashCode(double value) => 0;
    }

    /// <summary>
    /// Builds a point in metres on the z = 0 plane.
    /// </summary>
    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    /// <summary>
    /// Deletes the data folder only if a test created it.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
