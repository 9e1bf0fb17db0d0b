/*
 * Tests that write a small ventilation product into a started application's project repository and
 * then watch the project's notification log for the warning that the change should raise or clear.
 * Each test makes its products in one transaction. It then polls the log's ongoing messages until
 * the expected text appears or disappears, matching on the product name and on a position in
 * millimetres. The Named, Enter and Duct helpers attach a name and a graphic model before any
 * equipment family, so instances can be placed and found by name in messages. Being in the
 * PipelineTests collection keeps xUnit from running these tests in parallel with the other members
 * of that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Notification;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Ventilation.Notification: errors of a project's ventilation network, as Eldeza.Ventilation.CacheControllers's controllers list them in the client repository's data,
/// shown by the project's notifiers as ongoing warnings with the position in millimetres, and hidden once mended; an
/// outdated linear volume's warning, whose action sends Eldeza.Ventilation.CommandHandlers's update command through the command bus.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class VentilationNotificationTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own fresh folder name
    /// under the temp path.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_enter_at_each_end_of_a_duct_is_a_bad_connection_shown_until_the_second_enter_is_removed()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var log = new Factory<IConcurrentNotificationLog>().Create(project);
        // These start as defaults and are filled inside the transaction lambda, which captures
        // them, so the later steps can find the network and the enter to remove.
        ProductId network = default;
        ProductInstanceId secondEnter = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = Named(access.NewProduct(), "Network");
            // The first enter and the duct are both placed at x = 0, and the second enter is
            // placed at x = 2 m. That is the duct's 2 m length, so each end of the duct touches an
            // enter.
            VentilationReactorsTests.Place(product.NewProductInstance(Enter(access.NewProduct(), "First enter")), 0);
            VentilationReactorsTests.Place(product.NewProductInstance(Duct(access.NewProduct())), 0);
            secondEnter = VentilationReactorsTests.Place(product.NewProductInstance(Enter(access.NewProduct(), "Second enter")), 2).Id;
            network = product.Id;
        }, TransactionDescription.AddingProduct));
        // Matches only a warning that names the second enter at its placement: 2 m on X becomes
        // "X: 2000" in millimetres.
        bool Shown() => log.OngoingMessages.Any(message =>
            message.NotificationLevel == NotificationLevel.Warning && message.Message.Contains("MultipleRootsInTree")
            && message.Message.Contains("Second enter") && message.Message.Contains("X: 2000, Y: 0, Z: 0"));

        // The warning appears only after the repository change has been processed, so the test
        // waits for it instead of checking once.
        await Poll.Until(Shown);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(network, out var product));
            // The removal must succeed; afterwards the duct has a single enter.
            Assert.True(product.RemoveProductInstance(product.NestedInstances.Single(instance => instance.Id.Equals(secondEnter))));
        }, TransactionDescription.Default));

        // Waiting for every message with this tag to go shows that the warning is hidden once the
        // second root is gone.
        await Poll.Until(() => !log.OngoingMessages.Any(message => message.Message.Contains("MultipleRootsInTree")));
    }

    [Fact]
    public async Task The_open_end_of_a_duct_is_a_system_break_shown_when_the_network_checks_for_breaks()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var log = new Factory<IConcurrentNotificationLog>().Create(project);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = Named(access.NewProduct(), "Network");
            // Break checking is switched on for the network before its parts are added. The duct
            // runs from the enter at 0 to its open end 2 m on, which is reported as "X: 2000".
            product.GetOrAddFamily<IChecks>().EditableFacade().SetProperty(checks => checks.CheckVentilationSystemBreak, true);
            VentilationReactorsTests.Place(product.NewProductInstance(Enter(access.NewProduct(), "Enter")), 0);
            VentilationReactorsTests.Place(product.NewProductInstance(Duct(access.NewProduct())), 0);
        }, TransactionDescription.AddingProduct));

        await Poll.Until(() => log.OngoingMessages.Any(message => message.Message.Contains("Duct")
            && message.Message.Contains("Network") && message.Message.Contains("X: 2000, Y: 0, Z: 0")));
    }

    [Fact]
    public async Task An_outdated_linear_volume_is_named_in_a_warning_whose_update_all_action_mends_it_and_hides_the_warning()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var log = new Factory<IConcurrentNotificationLog>().Create(project);
        // The model id is kept so the mended product can be read back after the resolve action has
        // run.
        ModelId model = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = Named(access.NewProduct(), "Volume");
            product.AddFamilyOrThrow<ILinearVolume>();
            var component = access.NewProduct();
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            component.AddFamilyOrThrow<ISpaceConnectionPoint>();
            // Two mirrored points: the begin point at the origin facing -X, the end point 2 m on facing +X.
            foreach (var (x, xAxis, zAxis) in new[] { (0.0, Vector3.ZAxis, -Vector3.XAxis), (2.0, -Vector3.ZAxis, Vector3.XAxis) })
            {
                // Each connection-point component is placed at x metres on X with the axes from
                // the tuple. Its Z axis is the direction the point faces, and the X axis is turned
                // to match.
                product.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(
                    graphic => graphic.Transformation,
                    new TransformationMatrix(new Position3D(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0)), xAxis, Vector3.YAxis, zAxis));
            }

            var graphic = access.NewProduct();
            // A parametric graphic instance is added beside the two connection points.
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            product.NewProductInstance(graphic);
            model = product.Id.ModelId;
        }, TransactionDescription.AddingProduct));
        // Matches the message that quotes the product name "Volume", or returns null when no such
        // message is ongoing.
        OngoingNotificationMessage? Warning() => log.OngoingMessages.FirstOrDefault(message => message.Message.Contains("\"Volume\""));

        // The warning may appear before its resolve action is attached, so the wait covers the
        // action delegate too. Only then is it safe to dereference it with the null-forgiving
        // operators below.
        await Poll.Until(() => Warning()?.ResolveAction?.Action != null);
        // Invokes the resolve action directly, as pressing it in the interface would.
        Warning()!.ResolveAction!.Action!();

        // The warning disappears only once the mend has been applied, so reading the product
        // afterwards sees the new length.
        await Poll.Until(() => Warning() == null);
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model, out var mended));
        Assert.True(((IReadOnlyProductInstanceComposition)mended).TryGetPredefinedFacade<ILinearVolume>(out var volume));
        // The expected 2 m is the distance between the begin point at x = 0 and the end point at x
        // = 2.
        Assert.Equal(Length.CreateOrThrow(Meter.FromMeter(2)), volume.Length);
    }

    public void Dispose()
    {
        // Deletes only a folder that exists.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Sets the given name and makes sure the product has a graphic model. Placing an instance
    /// later reads that graphic model family and throws without it.
    /// </summary>
    private static IProduct Named(IProduct product, string name)
    {
        product.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, name);
        product.GetOrAddFamily<ISpaceGraphicModel>();
        return product;
    }

    /// <summary>
    /// Returns the same product after adding the system-enter family, so calls can be nested inside
    /// NewProductInstance.
    /// </summary>
    private static IProduct Enter(IProduct product, string name)
    {
        Named(product, name).AddFamilyOrThrow<ISystemEnterVentilationEquipment>();
        return product;
    }

    private static IProduct Duct(IProduct product)
    {
        // Gives every duct a 2 m length, which is where the "X: 2000" positions in these tests
        // come from.
        Named(product, "Duct").AddFamilyOrThrow<ILinearVentilationEquipment>().EditableFacade()
            .SetProperty(duct => duct.Length, Distance.CreateOrThrow(Meter.FromMeter(2)));
        return product;
    }
}
