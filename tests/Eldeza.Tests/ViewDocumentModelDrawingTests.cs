/*
 * Draws model objects into a view's drawing opened on the host, going through the same project
 * services a view document uses. Helpers add products to the project's repository in one
 * transaction and read them back. They wrap the read data in cacheless cache entries keyed by the
 * given ids. A representation is made from those entries and handed to the view entity factory,
 * which adds entities into the drawing's model space. Each test then opens the first entity, runs
 * WorldDraw into a recording draw and counts polylines. The second test also checks the
 * representation's bound box against the instance's placement.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewEntities.Layers;
using Eldeza.LongOperationProgress;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's view entity factory: the model's objects (a level, a product instance) drawn into a view's drawing opened on the host,
/// with the representation context and associativity service the project lifetime hands to a view's document.
/// </summary>
public sealed class ViewDocumentModelDrawingTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_level_of_the_model_is_drawn_into_the_model_space_of_a_view_opened_on_the_host()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // This id is independent of the view product's own id: SpaceViewAndLevel keys the view's
        // cache entry by it, while the view data carries the product id.
        var viewId = new ViewId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var (view, level) = SpaceViewAndLevel(project, viewId);
        // Opens or creates "View1.dwg" for the view on the host; the test needs the document's
        // database for the entities.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager, new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var context = new Factory<IConcurrentRepresentationCreationContextProvider>().Create(project).Context;
        Assert.True(new Factory<IConcurrentRepresentationFactory>().Create(project).TryCreateViewRepresentation(view, level, context, out var representation));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

        // AddObjectViews returns the entities it added, in representation order, so the single
        // representation's entity is at index 0.
        var entities = new Factory<IFactory<ViewId, IViewEntityFactory>>().Create(project).Create(project, viewId).AddObjectViews(environment,
            document.Database, ConstantList.Create(representation), view.GetData()!, new Factory<IResettableSceneGraphicsController>().Create(project),
            Associativity(project, viewId));

        // Both handles are disposed at the end of the test, after the model space has been read.
        using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
        using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
        // Model space must hold exactly the one new entity and nothing else.
        Assert.Equal([entities[0].ObjectId], modelSpace.Object.NewIterator());
        Assert.True(environment.OpenCadObjectService.TryOpen(entities[0].ObjectId, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
        var draw = new RecordingWorldDraw();
        // WorldDraw runs inside the cookie's scope, and the cookie is disposed right after.
        using (entity.ToCookie())
        {
            entity.WorldDraw(draw);
        }

        // A level is expected to draw exactly two polylines; other primitive kinds are not
        // counted.
        Assert.Equal(2, draw.Primitives.Count(p => p.Kind == "Polyline"));
    }

    [Fact]
    public async Task A_product_instance_is_drawn_into_the_view_as_an_entity_holding_its_product_s_level_placed_by_the_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var viewId = new ViewId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var (view, _) = SpaceViewAndLevel(project, viewId);
        // The instance is placed at (2, 3, 4) m with identity axes.
        var point = new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(4));
        var (instance, level) = LevelInstance(project, point);
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager, new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var context = new Factory<IConcurrentRepresentationCreationContextProvider>().Create(project).Context;
        Assert.True(new Factory<IConcurrentRepresentationFactory>().Create(project).TryCreateViewRepresentation(view, instance, context, out var representation));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

        var entities = new Factory<IFactory<ViewId, IViewEntityFactory>>().Create(project).Create(project, viewId).AddObjectViews(environment,
            document.Database, ConstantList.Create(representation), view.GetData()!, new Factory<IResettableSceneGraphicsController>().Create(project),
            Associativity(project, viewId));

        Assert.True(environment.OpenCadObjectService.TryOpen(entities[0].ObjectId, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
        var draw = new RecordingWorldDraw();
        using (entity.ToCookie())
        {
            entity.WorldDraw(draw);
        }

        Assert.Equal(2, draw.Primitives.Count(p => p.Kind == "Polyline"));
        var box = Assert.IsType<VolumeProductInstanceViewRepresentation>(representation).GetBoundBox();
        // The box spans from the point minus the level's back offsets to the point plus its ahead
        // offsets, flat at the point's Z. For example, min X is 2 - BackX and max X is 2 + AheadX.
        Assert.Equal((new Position3D(point.X - level.BackX.Meter, point.Y - level.BackY.Meter, point.Z), new Position3D(point.X + level.AheadX.Meter, point.Y + level.AheadY.Meter, point.Z)),
            (box.Min, box.Max));
    }

    /// <summary>
    /// An instance of a level's product placed at the point in another product; its data as Eldeza.Bim.CacheControllers's product instance cache
    /// controller makes it, its level's entry as the project's drawable data creator makes it.
    /// </summary>
    internal static (IDataCacheEntry<IDrawableObjectData> Instance, ILevel Level) LevelInstance(IAsyncNestedLifetime project, Position3D point)
    {
        // One transaction makes a level product with graphic model families and an instance of it
        // placed at the point. The instance is read back and wrapped into instance data whose
        // drawables list holds the level's drawable data.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Assigned inside the transaction lambda and read afterwards, so the transaction must have
        // run for the id to be valid.
        ProductInstanceId id = default;
        Assert.True(repository.TryExecuteTransaction(access =>
            {
                var levelProduct = access.NewProduct();
                levelProduct.AddFamilyOrThrow<ILevel>();
                levelProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
                var instance = access.NewProduct().NewProductInstance(levelProduct);
                instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(m => m.Transformation, new TransformationMatrix(point, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
                id = instance.Id;
            },
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProductInstance(id, out var instanceRead));
        // The level is read as the instance's predefined facade, so its offsets are the ones the
        // bound box check uses.
        var level = instanceRead.GetPredefinedFacadeOrThrow<ILevel>();
        var data = new ProductInstanceData(CachelessDataCacheEntry.FromData(id.AsUntyped(), instanceRead.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>()), [],
            CachelessDataCacheEntry.Empty<IProductInstanceVisibilityData>(id.AsUntyped()),
            [new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project).Create(level, read)], [], [], null, null);
        // The entry is keyed by the instance's untyped id, and its data is exposed as the product
        // instance data interface.
        return (CachelessDataCacheEntry.FromData(id.AsUntyped(), (IProductInstanceData)data), level);
    }

    /// <summary>
    /// The associativity service as a view's document makes it: for the view, on the document's object id map.
    /// </summary>
    private static IAssociativityCadObjectService Associativity(IAsyncNestedLifetime project, ViewId viewId) =>
        new Factory<IFactory<IConcurrentReadOnlyDwgViewDocumentObjectIdMap, ViewId, IAssociativityCadObjectService>>().Create(project)
            .Create(project, new Factory<IConcurrentDwgViewDocumentObjectIdMap>().Create(project), viewId);

    /// <summary>
    /// Runs after each test and removes the data folder only if it was created.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A space view's product (its path, drawing and space view parameters) and a level's product added to the project;
    /// the view's data as Eldeza.Bim.CacheControllers's space view cache controller makes it, the level's entry as the project's drawable data
    /// creator makes it.
    /// </summary>
    internal static (IDataCacheEntry<ISpaceDwgViewData> View, IDataCacheEntry<IDrawableObjectData> Level) SpaceViewAndLevel(IAsyncNestedLifetime project, ViewId viewId)
    {
        // The view product gets three families and a second product gets a level, all in one
        // transaction. Products are then told apart by their facades: Single throws unless exactly
        // one product has a view path, and exactly one other product has a level.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        Assert.True(repository.TryExecuteTransaction(access =>
            {
                var view = access.NewProduct();
                // The && chain short-circuits, so the first family that cannot be added fails the
                // assertion.
                Assert.True(view.TryAddPredefinedFamily<IViewPath>(out _) && view.TryAddPredefinedFamily<IDwgViewParameters>(out _) &&
                    view.TryAddPredefinedFamily<ISpaceDwgViewParameters>(out _) && access.NewProduct().TryAddPredefinedFamily<ILevel>(out _));
            },
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        var products = read.GetProducts().ToArray();
        var viewProduct = products.Single(p => ((IReadOnlyProductInstanceComposition)p).TryGetPredefinedFacade<IViewPath>(out _));
        Assert.True(((IReadOnlyProductInstanceComposition)viewProduct).TryGetPredefinedFacade<IViewPath>(out var path));
        Assert.True(((IReadOnlyProductInstanceComposition)viewProduct).TryGetPredefinedFacade<IDwgViewParameters>(out var dwg));
        Assert.True(((IReadOnlyProductInstanceComposition)viewProduct).TryGetPredefinedFacade<ISpaceDwgViewParameters>(out var space));
        Assert.True(((IReadOnlyProductInstanceComposition)products.Single(p => p != viewProduct &&
            ((IReadOnlyProductInstanceComposition)p).TryGetPredefinedFacade<ILevel>(out _))).TryGetPredefinedFacade<ILevel>(out var level));
        // The view data is built from the read facades, an empty category hierarchy, the view
        // product's id, an empty list and null.
        var data = new SpaceDwgViewData(path, CategoryHierarchy.Empty, viewProduct.Id, [], dwg, space, null);
        return (CachelessDataCacheEntry.FromData(viewId.AsUntyped(), (ISpaceDwgViewData)data),
            new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project).Create(level, read));
    }

    /// <summary>
    /// Answers every call with its type's default (other test classes' stand-in for services a drawing does not call).
    /// </summary>
    public class Defaults : DispatchProxy
    {
        /// <summary>
        /// A non-void value-type return gets Activator.CreateInstance, its zeroed default. Void and
        /// reference-type returns get null. targetMethod is assumed non-null.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            targetMethod!.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
    }
}
