/*
 * Drives construction reactors through the project's command pipeline and checks what they write
 * back. Each test creates constructions with the command client and inserts them into a building
 * or into a plain model product. It then either polls the repository, the setter provider or a
 * data cache until a reactor's result appears, or sends a property command and reads the outcome.
 * Shared helpers find a product's single nested instance, build placements at (1 m, 2 m, height)
 * with unit axes, read the height shown on an element, and add an element bound to a given
 * construction id. The class joins the pipeline tests collection, so xUnit does not run it
 * alongside them.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.PropertyPage;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ViewDocuments;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.Reactors's reactors as the project's router pipeline runs them: a new level inserted into a building (both made through
/// Eldeza.Constructions.CommandHandlers's handlers) gets its elevation mark setter, and an elevation mark written through Eldeza.Editor.Basic.Reactors's property command moves
/// the level in the building to that height, keeping its plan position and axes; a new level in any product gets its elevation mark parameters;
/// a product bound to a level of the model's building gets, from Eldeza.Constructions.Reactors's affiliation display reactor, that level as its construction,
/// and the height from the level shown on it is measured again when the level's elevation mark changes in the building;
/// a drawing view of a product with a building offers the building and its level, by path, as the view's current construction;
/// a product with an element bound to a level outside its construction tree is listed in the project's bindings outside tree (Eldeza.Constructions.CacheControllers).
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class ConstructionsReactorsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_new_level_s_elevation_mark_written_on_the_property_page_moves_the_level_in_its_building()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var building = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        // An off-origin translation with z at 0.5 m, so the later check can tell that x and y stay
        // while only z changes.
        var translation = new Position3D(new Meter(2), new Meter(1), new Meter(0.5));
        // Axes turned a quarter turn about Z (x onto +Y, y onto -X), so the check that they are
        // kept is not a check of the identity.
        var (xAxis, yAxis, zAxis) = (new Vector3(0, 1, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1));
        var placement = new TransformationMatrix(in translation, in xAxis, in yAxis, in zAxis);
        // The level becomes a child instance of the building at this placement.
        Output(await Client(project).ExecuteCommandAsync(new InsertConstructionAsStructureChildCommand(building, level, placement)));
        // The building's only nested instance is the level just inserted.
        var levelInstance = SingleInstanceOf(project, building);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        // Field id of the level elevation mark in the predefined facade, typed in metres.
        var elevationMark = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project)
            .FromPredefinedFacade<IAdditionalNewLevelParameters, Meter>(f => f.LevelElevationMark);
        // The parameters are a transient family addressed by the level instance's context id.
        var levelParameters = new FamilyId(schema.GetPredefinedTransientFamilyId<IAdditionalNewLevelParameters>(), levelInstance.ToContextId());
        var setters = new Factory<IConcurrentCustomPropertyInstanceValueSetterProvider>().Create(project);
        // The property command is only sent once a custom setter for this field has appeared,
        // polled for up to 20 seconds.
        Assert.True(SpinWait.SpinUntil(() => setters.TryGetCustomValueSetter(new InstanceFieldId(levelParameters, elevationMark), out _), TimeSpan.FromSeconds(20)));

        // Writes 3.5 m as the elevation mark of the one level.
        var changed = await Client(project).ExecuteCommandAsync(new PropertyValuesChangedCommand([levelParameters], elevationMark, new Meter(3.5)));

        Assert.True(changed.TryGetOutput(out _));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductInstance(levelInstance, out var moved));
        Assert.True(moved.TryGetPredefinedFacade<ISpaceGraphicModel>(out var spaceModel));
        // x 2 m and y 1 m are kept, and z goes from 0.5 m to 3.5 m: the mark becomes the level's
        // height in the building.
        Assert.Equal(new Position3D(new Meter(2), new Meter(1), new Meter(3.5)), spaceModel.Transformation.Translation);
        // The turned axes are unchanged by the move.
        Assert.Equal((xAxis, yAxis, zAxis), (spaceModel.Transformation.XAxis, spaceModel.Transformation.YAxis, spaceModel.Transformation.ZAxis));
    }

    [Fact]
    public async Task A_new_level_inserted_into_a_product_that_is_no_construction_gets_its_elevation_mark_parameters()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // A plain named product, not a construction, serves as the host.
        var host = NewModelProduct(project, "Model");
        var level = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        // The level is inserted as the root of the host at identity placement.
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(host, level, TransformationMatrix.Identity)));
        var levelInstance = SingleInstanceOf(project, host);
        var repository = new Factory<IConcurrentRepository>().Create(project);

        // The family appears only after the command has completed, so each attempt opens and
        // disposes its own read connection to see the latest state.
        Assert.True(SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection();
            // FirstOrDefaultFamily returns null until the parameters family is attached.
            return read.TryGetProductInstance(levelInstance, out var attached) && attached.FirstOrDefaultFamily(typeof(IAdditionalNewLevelParameters)) != null;
        }, TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task A_product_bound_to_a_level_of_the_model_s_building_shows_that_level_as_its_construction_and_its_height_from_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var building = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        // The level is placed in the building at x 1 m, y 2 m and 3 m up.
        Output(await Client(project).ExecuteCommandAsync(new InsertConstructionAsStructureChildCommand(building, level, At(new Meter(3)))));
        var levelInBuilding = SingleInstanceOf(project, building);
        var model = NewModelProduct(project, "Model");
        // The building becomes the model's root at identity placement.
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(model, building, TransformationMatrix.Identity)));

        // The level's id as seen from the model: its id in the building with the context of the
        // model's root instance appended on top.
        var levelInModel = levelInBuilding.AppendToTop(SingleInstanceOf(project, model).ToContextId());

        // The element sits at 4.5 m and is bound to that level, so the expected height from the
        // level is 4.5 − 3 = 1.5 m.
        var element = NewElement(project, model, At(new Meter(4.5)), levelInModel);

        var repository = new Factory<IConcurrentRepository>().Create(project);
        Assert.True(SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection();
            // The display name (compared by ordinal prefix), the bound construction id and the
            // height must all agree in a single read.
            return read.TryGetProductInstance(element, out var bound) && bound.TryGetPredefinedFacade<IConstructionBindingDisplay>(out var display)
                && display.Name.StartsWith("Level 1", StringComparison.Ordinal) && display.ConstructionId.Equals(levelInModel)
                && bound.TryGetPredefinedFacade<IConstructionLevelHeightDisplay>(out var height) && height.HeightFromLevel.Equals(new Meter(1.5));
        }, TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task A_level_s_elevation_mark_changed_in_its_building_remeasures_the_height_shown_on_the_product_bound_to_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var building = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        Output(await Client(project).ExecuteCommandAsync(new InsertConstructionAsStructureChildCommand(building, level, At(new Meter(3)))));
        var levelInBuilding = SingleInstanceOf(project, building);
        var model = NewModelProduct(project, "Model");
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(model, building, TransformationMatrix.Identity)));
        // Same setup as the previous test: an element at 4.5 m bound to a level at 3 m.
        var element = NewElement(project, model, At(new Meter(4.5)), levelInBuilding.AppendToTop(SingleInstanceOf(project, model).ToContextId()));
        // Waits for the first measurement of 1.5 m, so the later change is measured from a known
        // start.
        Assert.True(SpinWait.SpinUntil(() => HeightFromLevel(project, element).Equals(new Meter(1.5)), TimeSpan.FromSeconds(20)));
        var elevationMark = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project)
            .FromPredefinedFacade<IAdditionalNewLevelParameters, Meter>(f => f.LevelElevationMark);
        var levelParameters = new FamilyId(new Factory<IConcurrentFamilyFacadeSchema>().Create(project)
            .GetPredefinedTransientFamilyId<IAdditionalNewLevelParameters>(), levelInBuilding.ToContextId());
        var setters = new Factory<IConcurrentCustomPropertyInstanceValueSetterProvider>().Create(project);
        Assert.True(SpinWait.SpinUntil(() => setters.TryGetCustomValueSetter(new InstanceFieldId(levelParameters, elevationMark), out _), TimeSpan.FromSeconds(20)));

        // Raises the mark from 3 m to 4 m.
        Assert.True((await Client(project).ExecuteCommandAsync(new PropertyValuesChangedCommand([levelParameters], elevationMark, new Meter(4)))).TryGetOutput(out _));

        // Expects 4.5 − 4 = 0.5 m once the reactor has measured again.
        Assert.True(SpinWait.SpinUntil(() => HeightFromLevel(project, element).Equals(new Meter(0.5)), TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task A_drawing_view_of_a_product_with_a_building_offers_the_building_s_constructions_as_its_current_construction()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var building = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        Output(await Client(project).ExecuteCommandAsync(new InsertConstructionAsStructureChildCommand(building, level, At(new Meter(3)))));
        var model = NewModelProduct(project, "Model");
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var view = default(ViewId);
        // The view is added to the model before the building is inserted, so the offered choices
        // must follow that later insertion.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(model, out IProduct? product, ObjectAccessStrategy.Available));
            // Creates a drawing view of the model's space and keeps its id.
            view = product.NewView<IProductSpaceDwgView>().Id;
        }, TransactionDescription.AddingProduct));

        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(model, building, TransformationMatrix.Identity)));

        // Field id of the view's current construction property.
        var field = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project).FromPredefinedFacade((IViewCurrentConstruction c) => c.ConstructionId);
        var rangeProvider = new Factory<IConcurrentPropertyRangeValidValuesProvider>().Create(project);
        // Stays empty while the view or its current-construction family cannot be read yet.
        var choices = string.Empty;
        // The result of SpinUntil is not asserted; on timeout, the final Assert.Equal reports
        // whatever was collected last.
        SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection();
            // Joins the names of the instance suggestions in the property's valid values with '|'.
            choices = read.TryGetProductView(view, out var readView) && readView.TryGetPredefinedFamily<IViewCurrentConstruction>(out var current)
                ? string.Join("|", rangeProvider.GetRangeValidValues(current.AsRepositoryObject().GetProperty(field)).Values.OfType<InstanceIdSuggestion>().Select(s => s.Name))
                : string.Empty;
            // A '|' means at least two suggestions, enough for the building and its level.
            return choices.Contains('|');
        }, TimeSpan.FromSeconds(20));
        // Each suggestion is named by its path: the building alone, then the building and the
        // level joined by " / ".
        Assert.Equal("Building A 1|Building A 1 / Level 1 1", choices);
    }

    [Fact]
    public async Task A_product_with_an_element_bound_to_a_level_outside_its_construction_tree_is_listed_among_the_project_s_bindings_outside_tree()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var building = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        Output(await Client(project).ExecuteCommandAsync(new InsertConstructionAsStructureChildCommand(building, level, At(new Meter(3)))));
        var levelInBuilding = SingleInstanceOf(project, building);
        var model = NewModelProduct(project, "Model");
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(model, building, TransformationMatrix.Identity)));

        // Unlike the earlier tests, the binding uses the level's id inside the building without
        // the model's root on top, so it points outside the model's tree.
        var element = NewElement(project, model, At(new Meter(4.5)), levelInBuilding);

        // The cache entry is keyed by the server repository id, one entry for the whole project.
        var entry = new Factory<IConcurrentDataCacheWithCreation<ProjectConstructionBindingsOutsideTreeData>>().Create(project)
            .GetOrAddDataCacheEntry(new Factory<IConcurrentServerRepository>().Create(project).RepositoryId);
        // Polls until the cached data lists the product named "Model" with the element among its
        // objects bound outside the tree.
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out var data)
            && data.ProductsWithBindingsOutsideTree.Any(p => p.Name == "Model" && p.BoundOutsideTreeObjects.Contains(element)), TimeSpan.FromSeconds(20)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Used where a product has exactly one nested instance; Assert.Single fails otherwise. It is
    /// internal, so other test classes in the assembly can call it.
    /// </summary>
    internal static ProductInstanceId SingleInstanceOf(IAsyncNestedLifetime project, ModelId product)
    {
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(product, out var owner));
        return Assert.Single(owner.NestedInstances).Id;
    }

    /// <summary>
    /// Returns null while the element or its height display cannot be read; Nullable Equals then
    /// yields false, so the callers keep polling.
    /// </summary>
    private static Meter? HeightFromLevel(IAsyncNestedLifetime project, ProductInstanceId element)
    {
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        return read.TryGetProductInstance(element, out var bound) && bound.TryGetPredefinedFacade<IConstructionLevelHeightDisplay>(out var height)
            ? height.HeightFromLevel : null;
    }

    /// <summary>
    /// Places at x 1 m, y 2 m and the given height with unit axes; for example, At(3 m) puts a
    /// level 3 m up.
    /// </summary>
    internal static TransformationMatrix At(Meter height)
    {
        var translation = new Position3D(new Meter(1), new Meter(2), height);
        var (xAxis, yAxis, zAxis) = (new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
        return new TransformationMatrix(in translation, in xAxis, in yAxis, in zAxis);
    }

    /// <summary>
    /// Creates a named product with a space graphic model, adds an instance of it to owner, and
    /// sets its placement and construction binding, all in one transaction.
    /// </summary>
    private static ProductInstanceId NewElement(IAsyncNestedLifetime project, ModelId owner, TransformationMatrix placement, ProductInstanceId level)
    {
        ProductInstanceId id = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var part = access.NewNamedProduct("Element", null);
            part.AddFamilyOrThrow<ISpaceGraphicModel>();
            Assert.True(access.TryGetProduct(owner, out IProduct? product, ObjectAccessStrategy.Available));
            var instance = product.NewProductInstance(part);
            Assert.True(instance.TryGetPredefinedFamily<ISpaceGraphicModel>(out var spaceModel));
            spaceModel.EditableFacade().SetProperty(model => model.Transformation, placement);
            // The binding family is transient; this call gets it even before it is attached and
            // sets its construction id to level.
            instance.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().EditableFacade().SetProperty(binding => binding.ConstructionId, level);
            id = instance.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id;
    }
}
