/*
 * Tests what the calculation volume command sends: a CreateVentilationEquipmentCommand built from
 * the window's choice. The statically imported Send returns each command's error messages.
 * PlacePoint and AddPoint each run their own transaction, adding to a product a placed instance of
 * a component that carries the connection point families. The first test uses the view model's
 * Fixtures kind and its parameters from a host input manager, and checks that fixtures 2 m long
 * are created. The second checks that an unknown type and a plug given two points are refused with
 * their messages and leave no plug.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadVentilation.Commands.CalculationVolumes;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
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
/// Eldeza.CadVentilation.Commands's calculation volume command (on the host's command table) and what it sends: the kind the window's view model
/// offers, with its parameters and points, creates the kind's equipment through Eldeza.Ventilation.CommandHandlers's creators. The command's window is WPF, which
/// does not load here, so the test sends the command the window's choice makes.
/// </summary>
public sealed class CalculationVolumeCommandTests : IDisposable
{
    /// <summary>
    /// A GUID in "N" form keeps each test's data folder separate.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_fixtures_chosen_in_the_window_s_view_model_are_created_in_the_product_between_their_two_picked_points()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The first connection point sits at the origin, and the second below sits 2 m along X;
        // their two placements use opposite first direction vectors.
        var (model, begin) = PlacePoint(repository, new TransformationMatrix(Position3D.Zero, Vector3.ZAxis, Vector3.YAxis, -Vector3.XAxis));
        var end = AddPoint(repository, model, new TransformationMatrix(new Position3D(Meter.FromMeter(2), Meter.FromMeter(0), Meter.FromMeter(0)), -Vector3.ZAxis, Vector3.YAxis, Vector3.XAxis));
        var viewModel = new Factory<IConcurrentCreateCalculationVolumeViewModel>().Create(project);
        // Single throws unless the view model offers exactly one Fixtures kind.
        viewModel.SelectedViewModel = viewModel.ViewModels.Single(kind => kind.EquipmentType == VentilationEquipmentType.Fixtures);
        // The command environment is built from the application lifetime over a host environment
        // and disposed at the end of the test.
        using var provider = new CadCommandEnvironmentProvider(
            new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment()));
        // The creation parameters are read through this environment's input manager, as the window
        // would read them.
        Assert.True(viewModel.SelectedViewModel.TryGetCreationParameters(provider.CadEnvironment.InputManager, out var parameters));

        // The points list holds the begin point, then the end point.
        var errors = await Send(project, new CreateVentilationEquipmentCommand(model, ConstantList.Create(begin, end),
            viewModel.SelectedViewModel.EquipmentType, parameters));

        Assert.Empty(errors);
        // The command must be on the host's command table under the group "ELDEZA_COMMON".
        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_CREATE_CALCULATION_VOLUME"));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model, out var product));
        // The cast gives access to TryGetPredefinedFacade on the product.
        Assert.True(((IReadOnlyProductInstanceComposition)product).TryGetPredefinedFacade<IFixturesVentilationEquipment>(out var fixtures));
        // 2 m is the distance between the two placements' origins, (0,0,0) and (2,0,0).
        Assert.Equal(Distance.CreateOrThrow(Meter.FromMeter(2)), fixtures.Length);
    }

    [Fact]
    public async Task A_type_without_a_creator_and_a_plug_given_two_points_are_refused_and_leave_the_product_without_a_plug()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (model, point) = PlacePoint(repository, TransformationMatrix.Identity);
        // The cast value 99 serves as a type for which no creator is found.
        const VentilationEquipmentType unknown = (VentilationEquipmentType)99;

        // A single point with empty parameters, so only the missing creator can cause a refusal.
        var noCreator = await Send(project, new CreateVentilationEquipmentCommand(model, ConstantList.Create(point), unknown, new EquipmentCreationParameters()));
        // A plug is given the same point twice; it is refused for its point count.
        var twoPoints = await Send(project, new CreateVentilationEquipmentCommand(model, ConstantList.Create(point, point),
            VentilationEquipmentType.Plug, new EquipmentCreationParameters()));

        // Each send yields exactly one message, in order: the missing creator (named by the type's
        // string), then the wrong point count.
        Assert.Equal([[Strings.CantFindCreatorForEquipmentType(unknown.ToString())], [Strings.WrongConnectionPointsCount]], new[] { noCreator, twoPoints });
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model, out var product));
        // No plug facade exists, so the refused plug command left the product unchanged.
        Assert.False(((IReadOnlyProductInstanceComposition)product).TryGetPredefinedFacade<IPlugVentilationEquipment>(out _));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A product holding an instance of a connection point component, placed by <paramref name="placement"/>.
    /// </summary>
    private static (ModelId Model, ProductInstanceId Point) PlacePoint(IConcurrentRepository repository, TransformationMatrix placement)
    {
        // Both ids are filled inside the transaction and are only meaningful if it returns true.
        ModelId model = default;
        ProductInstanceId point = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var component = access.NewProduct();
            // The component carries a graphic model family, whose Transformation places the
            // instance, and a connection point family.
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            component.AddFamilyOrThrow<ISpaceConnectionPoint>();
            var instance = product.NewProductInstance(component);
            // The placement is written through the instance's own graphic model family, not the
            // component's, so each instance can sit elsewhere.
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(graphic => graphic.Transformation, placement);
            (model, point) = (product.Id.ModelId, instance.Id);
        }, TransactionDescription.AddingProduct));
        return (model, point);
    }

    /// <summary>
    /// Another instance of a connection point component in the product of <paramref name="model"/>.
    /// </summary>
    private static ProductInstanceId AddPoint(IConcurrentRepository repository, ModelId model, TransformationMatrix placement)
    {
        // The id stays default unless the transaction commits, which the assert requires.
        ProductInstanceId point = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The product must already exist, created by PlacePoint; failing here throws inside
            // the transaction.
            Assert.True(access.TryGetProduct(model, out var product));
            var component = access.NewProduct();
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            component.AddFamilyOrThrow<ISpaceConnectionPoint>();
            // The new component is instanced in the existing product, so both points belong to the
            // same model.
            var instance = product.NewProductInstance(component);
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(graphic => graphic.Transformation, placement);
            point = instance.Id;
        }, TransactionDescription.AddingProduct));
        return point;
    }
}
