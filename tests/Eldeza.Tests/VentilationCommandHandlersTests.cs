/*
 * Drives the ventilation command handlers through an opened project's command bus and checks the
 * repository afterwards. Each test starts an application in its own temporary data folder, opens a
 * project there and gets the repository through a Factory. It then builds products inside
 * transactions with PlacePoints or PlaceVolume, sends a command with the statically imported Send
 * (or with a commands client when the output itself is checked) and reads the result back through
 * Facade in a fresh read connection. Dispose removes the data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Strings = Eldeza.Ventilation.CommandHandlers.Resources.Strings;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Ventilation.CommandHandlers's ventilation command handlers answering Eldeza.Ventilation.Commands's commands (sent by Eldeza.CadVentilation.Commands's CAD commands) through the open project's
/// command bus: the linear volumes updated from their connection points (Eldeza.ServerUtils's segment calculator), a new one refused
/// before it is set, the system enters given the default colour table; a created one sets its end point by a formula
/// over the begin point and the volume's length (each instance reads its families in its own context). Eldeza.CadVentilation.Commands's create
/// command is typed on the host in a view's drawing the program opened. The project's family facades (Eldeza.ServerUtils's creator
/// through Eldeza.ModelsRepository.DataCache.Implementation's controllers, which Eldeza.CadVentilation.Commands's connection point picks and the families views read) are built at open.
/// </summary>
public sealed class VentilationCommandHandlersTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so every test gets its own folder,
    /// and Dispose deletes it after that test.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_update_sets_a_linear_volume_product_s_volume_between_its_two_mirrored_points()
    {
        using var application = new StartedApplication(_dataFolder);
        // Declared after the application, so the project is disposed first and is closed while the
        // application is still running.
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Connection points at the origin and at x = 2 m, mirrored, in a product that has a linear
        // volume and one parametric graphic instance: the case the update accepts.
        var model = PlaceVolume(repository, 2, true);

        var errors = await Send(project, new UpdateLinearVolumeCommand(ConstantList.Create(model)));

        Assert.Empty(errors);
        var volume = Facade<ILinearVolume>(repository, model);
        // The points are 2 m apart, giving a length of 2 m, and the begin point sits at the
        // origin, giving a zero translation; the tuple checks both at once.
        Assert.Equal((Length.CreateOrThrow(Meter.FromMeter(2)), Position3D.Zero), (volume.Length, volume.Transformation.Translation));
    }

    [Fact]
    public async Task A_created_linear_volume_spans_its_two_points_and_its_end_point_then_follows_the_begin_point_by_its_length()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The product has only the two points and no linear volume family; the create command has
        // to add one.
        var (model, begin, end) = PlacePoints(repository, 2);

        var errors = await Send(project, new CreateLinearVolumeCommand(begin, end, null, false));

        Assert.Empty(errors);
        Assert.Equal(Length.CreateOrThrow(Meter.FromMeter(2)), Facade<ILinearVolume>(repository, model).Length);
        // Moving the begin point to x = 1 m, with the same axes it was placed with, runs in its
        // own transaction after the volume exists, so the end point's formula is re-evaluated from
        // the new begin point.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProductInstance(begin, out var beginPoint));
            beginPoint.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(graphic => graphic.Transformation,
                new TransformationMatrix(new Position3D(Meter.FromMeter(1), Meter.FromMeter(0), Meter.FromMeter(0)), Vector3.ZAxis, Vector3.YAxis, -Vector3.XAxis));
        }, TransactionDescription.AddingProduct));
        // Read after the transaction has committed, so the end point's position is the one
        // recomputed from the formula.
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProductInstance(end, out var endPoint));
        var endPosition = endPoint.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation.Translation;
        // The end point should be 1 m + 2 m = 3 m along X. The result is compared within
        // Meter.Epsilon because it comes from evaluating a formula, and the actual position is
        // given as the failure message.
        Assert.True(new Position3D(Meter.FromMeter(3), Meter.FromMeter(0), Meter.FromMeter(0)).Equals(endPosition, Prisarix.Common.InternationalSystemOfUnits.Meter.Epsilon), endPosition.ToString());
    }

    [Fact]
    public async Task An_update_names_each_product_it_cannot_set_and_skips_one_without_a_linear_volume()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Has a linear volume but no parametric graphic instance.
        var noGraphic = PlaceVolume(repository, 2, false);
        // Has a graphic, but its end point is at (2, 1, 0), so the two points do not mirror each
        // other.
        var offAxis = PlaceVolume(repository, 2, true, 1);
        // Has no linear volume family at all; the update is expected to pass over it without
        // reporting an error.
        var (noVolume, _, _) = PlacePoints(repository, 2);

        var errors = await Send(project, new UpdateLinearVolumeCommand(ConstantList.Create(noGraphic, offAxis, noVolume)));

        // The single error string holds comma-separated entries. Each entry's reason is the text
        // after " - ", trimmed of dots, spaces and newlines, so "name - Reason.\n" becomes
        // "Reason".
        var reasons = Assert.Single(errors).Split(',').Select(error => error[(error.IndexOf(" - ", StringComparison.Ordinal) + 3)..].Trim('.', '\n', ' '));
        // The resource strings are trimmed the same way, so trailing punctuation does not affect
        // the comparison. The order checks the product with no graphic first and the off-axis one
        // second, and no reason is expected for the product without a volume.
        Assert.Equal(new[] { Strings.NumberOfParametricGraphicsIsNotEqualToOne, Strings.ConnectionPointsAreNotMirrored }
            .Select(reason => reason.Trim('.', ' ')), reasons);
    }

    [Fact]
    public async Task A_linear_volume_is_refused_for_a_first_instance_in_no_product_and_for_an_instance_without_a_connection_point()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (_, begin, end) = PlacePoints(repository, 2);
        // Random model and object ids, so no product with this id exists in the repository.
        var elsewhere = new ProductInstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        ProductInstanceId bare = default;
        // Builds an instance whose component has only a space graphic model and no connection
        // point, in a product of its own.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<ISpaceGraphicModel>();
            bare = access.NewProduct().NewProductInstance(graphic).Id;
        }, TransactionDescription.AddingProduct));

        // Only the begin point is wrong here.
        var missing = await Send(project, new CreateLinearVolumeCommand(elsewhere, end, null, false));
        // Only the end point is wrong here.
        var pointLess = await Send(project, new CreateLinearVolumeCommand(begin, bare, null, false));

        // Each send is expected to return exactly its one error, and the two errors differ.
        Assert.Equal([[Strings.CantGetProduct], [Strings.CantGetProductInstanceWithConnection]], new[] { missing, pointLess });
    }

    [Fact]
    public async Task The_system_enters_conversion_fills_only_an_empty_colour_table_with_the_default_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The ids are assigned inside the transaction lambda and read after it succeeds.
        ModelId empty = default, filled = default;
        // A one-row table taken from the default table, used to tell a kept table from a replaced
        // one.
        IReadOnlyList<SpeedColorPair> own = [ColorTableDefaultValueProvider.DefaultTable[0]];
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var first = access.NewProduct();
            // The colour table is left unset here.
            first.AddFamilyOrThrow<ISystemEnterVentilationEquipment>();
            var second = access.NewProduct();
            second.AddFamilyOrThrow<ISystemEnterVentilationEquipment>().EditableFacade().SetProperty(enter => enter.ColorTable, own);
            (empty, filled) = (first.Id.ModelId, second.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        // A commands client is used directly because the test checks the command's output, not a
        // list of errors.
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // WaitAsync bounds the wait to 30 seconds, so a handler that never answers ends the test
        // with a TimeoutException instead of hanging it.
        var result = await client.ExecuteCommandAsync(new ConvertVentilationSystemEntersCommand()).WaitAsync(TimeSpan.FromSeconds(30));

        // The conversion returns no data, only EmptyOutput.
        Assert.True(result.TryGetOutput(out EmptyOutput _));
        Assert.Equal(ColorTableDefaultValueProvider.DefaultTable, Facade<ISystemEnterVentilationEquipment>(repository, empty).ColorTable);
        // The filled table is left exactly as it was set.
        Assert.Equal(own, Facade<ISystemEnterVentilationEquipment>(repository, filled).ColorTable);
    }

    [Fact]
    public async Task The_create_command_is_on_the_host_s_table_and_ends_without_sending_when_the_first_point_is_not_picked()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Reuses another test class's helper to open a view drawing on the host; its parameters
        // give the document the command is typed into.
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_CREATE_LINEAR_VOLUME", parameters.Document);

        // The command has to be registered under the ELDEZA_COMMON group.
        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_CREATE_LINEAR_VOLUME"));
        // The recorded prompts hold only the first-point prompt, so the command asked for one
        // point and stopped when none was picked.
        Assert.Equal([Eldeza.CadVentilation.Commands.Resources.Strings.SelectFirstConnectionPoint], parameters.Document.SelectionSetManager.Prompts);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task An_open_project_s_family_facades_are_built_from_its_repository_s_families()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);

        var facades = new Factory<IConcurrentClientRepository>().Create(project).GetFamiliesData().Facades;

        // At least one facade entry carries data of the System family type that is not editable.
        Assert.Contains(facades, entry => entry.TryGetData(out var facade) && facade.Type == FamilyType.System && !facade.IsEditable);
    }

    public void Dispose()
    {
        // The check skips deletion when the folder was never created.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A product holding two instances of one connection point component, each placed in its own context: the begin point
    /// at the origin facing -X, the end point at <paramref name="endX"/> (and <paramref name="endY"/>) facing +X.
    /// </summary>
    private static (ModelId Model, ProductInstanceId Begin, ProductInstanceId End) PlacePoints(IConcurrentRepository repository,
        double endX, double endY = 0)
    {
        // Assigned inside the transaction lambda and returned only after the transaction has
        // succeeded.
        ModelId model = default;
        ProductInstanceId begin = default, end = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var component = access.NewProduct();
            // The families are added to the component, but the transformation is set on each
            // instance's own family, so the two points can sit in different places.
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            component.AddFamilyOrThrow<ISpaceConnectionPoint>();
            ProductInstanceId Place(Position3D point, Vector3 x, Vector3 z)
            {
                var instance = product.NewProductInstance(component);
                // The matrix takes the origin, then the X, Y and Z axes.
                instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(point, x, Vector3.YAxis, z));
                return instance.Id;
            }

            // X axis along +Z and Z axis along -X: the begin point faces -X.
            begin = Place(new Position3D(Meter.FromMeter(0), Meter.FromMeter(0), Meter.FromMeter(0)), Vector3.ZAxis, -Vector3.XAxis);
            // Both axes are the begin point's negated, so the end point faces +X and mirrors the
            // begin point when endY is 0.
            end = Place(new Position3D(Meter.FromMeter(endX), Meter.FromMeter(endY), Meter.FromMeter(0)), -Vector3.ZAxis, Vector3.XAxis);
            model = product.Id.ModelId;
        }, TransactionDescription.AddingProduct));
        return (model, begin, end);
    }

    /// <summary>
    /// The points of <see cref="PlacePoints"/> in a product that has a linear volume, with an instance of a parametric
    /// graphic or not.
    /// </summary>
    private static ModelId PlaceVolume(IConcurrentRepository repository, double endX, bool withGraphic, double endY = 0)
    {
        // The points get a transaction of their own. The linear volume is added in a second one
        // that finds the product again by its model id.
        var (model, _, _) = PlacePoints(repository, endX, endY);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(model, out var product));
            // Only the outer product gets the linear volume. The connection point component does
            // not.
            product.AddFamilyOrThrow<ILinearVolume>();
            if (withGraphic)
            {
                var graphic = access.NewProduct();
                graphic.AddFamilyOrThrow<IParametricGraphic>();
                // This instance of a parametric graphic product is what the update counts, and
                // exactly one is accepted.
                product.NewProductInstance(graphic);
            }
        }, TransactionDescription.AddingProduct));
        return model;
    }

    private static TFacade Facade<TFacade>(IConcurrentRepository repository, ModelId model)
        where TFacade : class, Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade, Eldeza.ModelsRepository.PredefinedFamilies.ISingleFamilyFacade
    {
        // Each call opens its own read connection, which is disposed when the method returns.
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model, out var product));
        // The cast reaches TryGetPredefinedFacade on the read product.
        Assert.True(((IReadOnlyProductInstanceComposition)product).TryGetPredefinedFacade<TFacade>(out var facade));
        return facade;
    }
}
