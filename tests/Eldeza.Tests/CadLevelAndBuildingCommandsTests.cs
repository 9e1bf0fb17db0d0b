/*
 * Sends add-level and add-building repository commands through the project's commands client and
 * checks what they leave in the repository. It also checks the products the add windows' view
 * models offer. The first test reads back the labels, names and translations of the created
 * instances. The second sends a level for an unknown view and a building of an unknown product,
 * and collects both errors in order. The third waits for the client's option data to list the
 * named products before creating the view models. The collection attribute keeps these tests from
 * running in parallel with the other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadBuilding.Commands.ViewModels;
using Eldeza.CadLevel.Commands.ViewModels;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Editor.Building.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.SpaceModel;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// The repository commands Eldeza.CadLevel.Commands's add-level and Eldeza.CadBuilding.Commands's add-building commands send, answered by the project's command
/// bus: a level or building that cannot be placed is refused with the handler's error; the products their windows offer.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class CadLevelAndBuildingCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_level_and_a_building_sent_with_the_prompts_answers_are_in_the_view_s_product_with_their_number_and_names()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The ids are assigned inside the transaction lambda and used after it commits.
        ModelId model = default, level = default, building = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            view = product.NewView<IProductSpaceDwgView>().Id;
            var levelProduct = access.NewProduct();
            // The level and building products each get their own family plus ISpaceGraphicModel,
            // which is where the test later reads the placed translation.
            levelProduct.AddFamilyOrThrow<ILevel>();
            levelProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var buildingProduct = access.NewProduct();
            buildingProduct.AddFamilyOrThrow<IBuilding>();
            buildingProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            (model, level, building) = (product.Id.ModelId, levelProduct.Id.ModelId, buildingProduct.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // The point (2, 3, 4) in meters is both the level's translation and the building's
        // position, so both instances must end up at it.
        var point = new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(4));

        // The matrix is built from the point and the unit axes, so its translation is the point.
        // "1" is the level's label and "Ground floor" its name.
        var levelResult = await client.ExecuteCommandAsync(new AddLevelCommand(model, level, view,
            new TransformationMatrix(point, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis), "1", "Ground floor")).WaitAsync(TimeSpan.FromSeconds(30));
        var buildingResult = await client.ExecuteCommandAsync(new AddNewBuildingCommand(model, building, view, "Main", point)).WaitAsync(TimeSpan.FromSeconds(30));

        // On an error the handler runs with its message, here failing the test. On success the
        // created instance id comes out.
        Assert.True(levelResult.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId levelId));
        Assert.True(buildingResult.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId buildingId));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProductInstance(levelId, out var levelInstance));
        Assert.True(read.TryGetProductInstance(buildingId, out var buildingInstance));
        var levelFacade = levelInstance.GetPredefinedFacadeOrThrow<ILevel>();
        // The building's name "Main" sits on its IBuilding facade, and the level's label and name
        // on its ILevel facade.
        Assert.Equal(("1", "Ground floor", "Main"), (levelFacade.Label, levelFacade.LevelName, buildingInstance.GetPredefinedFacadeOrThrow<IBuilding>().BuildingName));
        Assert.Equal((point, point), (levelInstance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation.Translation,
            buildingInstance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation.Translation));
    }

    [Fact]
    public async Task A_level_on_a_view_the_product_lacks_and_a_building_of_a_missing_product_are_refused_with_their_errors()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ModelId model = default, level = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            view = product.NewView<IProductSpaceDwgView>().Id;
            (model, level) = (product.Id.ModelId, access.NewProduct().Id.ModelId);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var errors = new List<string>();

        // A view id with a fresh GUID in the product's model names a view the product lacks, which
        // gives the CannotAccessProductView error.
        var levelResult = await client.ExecuteCommandAsync(new AddLevelCommand(model, level, new ViewId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid()))),
            TransformationMatrix.Identity, "1", "Ground floor")).WaitAsync(TimeSpan.FromSeconds(30));
        // A fresh model id stands for no product, which gives the OneOrMoreComponentsNotFound
        // error.
        var buildingResult = await client.ExecuteCommandAsync(new AddNewBuildingCommand(model, new ModelId(Guid.NewGuid()), view, "Main", Position3D.Zero)).WaitAsync(TimeSpan.FromSeconds(30));

        // errors.Add collects each message, so the list keeps the order the two results are read.
        Assert.False(levelResult.TryGetAndHandleCommandOutput(errors.Add, out ProductInstanceId _));
        Assert.False(buildingResult.TryGetAndHandleCommandOutput(errors.Add, out ProductInstanceId _));
        Assert.Equal([Strings.CannotAccessProductView, Strings.OneOrMoreComponentsNotFound], errors);
    }

    [Fact]
    public async Task The_add_level_and_add_building_windows_offer_the_model_s_level_and_building_products_by_name()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ModelId model = default;
        ProductId level = default, building = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            model = access.NewProduct().Id.ModelId;
            // The names given here are what the view models later expose as their selected
            // products' Data.
            var levelProduct = access.NewNamedProduct("Storey", null);
            levelProduct.AddFamilyOrThrow<ILevel>();
            levelProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var buildingProduct = access.NewNamedProduct("Block", null);
            buildingProduct.AddFamilyOrThrow<IBuilding>();
            buildingProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            (level, building) = (levelProduct.Id, buildingProduct.Id);
        }, TransactionDescription.AddingProduct));
        // This client repository, unlike the commands client, holds the option data the windows
        // read.
        var client = new Factory<IConcurrentClientRepository>().Create(project);

        // Eldeza.Bim.CacheControllers's option controllers list the products from the model; the windows read them as the commands make them.
        static bool Named(IProductsWithFamilyData data) => data.Products.Count == 1 && data.Products[0].TryGetData(out _);
        // The option data fills asynchronously, so the test spins for up to 20 seconds before
        // building the view models.
        Assert.True(SpinWait.SpinUntil(() => Named(client.GetProductsWithLevelOptionData()) && Named(client.GetProductsWithBuildingOptionData()), TimeSpan.FromSeconds(20)));
        // The factory is keyed by the model id, so each view model lists that model's products.
        var addLevel = new Factory<IFactory<ModelId, IConcurrentAddLevelViewModel>>().Create(project).Create(project, model);
        var addBuilding = new Factory<IFactory<ModelId, IConcurrentAddBuildingViewModel>>().Create(project).Create(project, model);

        // The single listed product is preselected, identified by the DataObjectId of its id, and
        // carries its name.
        Assert.Equal((level.AsUntyped().DataObjectId, "Storey"), (addLevel.SelectedLevelProduct!.RepositoryObjectId, addLevel.SelectedLevelProduct.Data));
        Assert.Equal((building.AsUntyped().DataObjectId, "Block"), (addBuilding.SelectedBuildingProduct!.RepositoryObjectId, addBuilding.SelectedBuildingProduct.Data));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
