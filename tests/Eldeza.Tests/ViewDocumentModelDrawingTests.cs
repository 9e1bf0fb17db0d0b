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
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 164's view entity factory: the model's objects drawn into a view's drawing opened on the host.
/// </summary>
public sealed class ViewDocumentModelDrawingTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact(Skip = "the view data a level is drawn for gives no scale yet")]
    public async Task A_level_of_the_model_is_drawn_into_the_model_space_of_a_view_opened_on_the_host()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var viewId = new ViewId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager, new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var view = CachelessDataCacheEntry.FromData(viewId.AsUntyped(), Default<ISpaceDwgViewData>());
        var context = new RepresentationCreationContext(Default<IConcurrentProductInstanceLayerProvider>(), Default<IConcurrentClipSourceBlockProvider>(),
            Default<IConcurrentTableReferenceBlockPreparerFactory>(), Default<IConcurrentDocumentationRegisterBlockPreparerFactory>(),
            Default<IConcurrentTableInStampLayoutWriter>(), Default<IConcurrentJointElementGripsProvider>());
        Assert.True(new Factory<IConcurrentRepresentationFactory>().Create(project).TryCreateViewRepresentation(view, Level(project), context, out var level));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

        var entities = Entities(project, viewId).AddObjectViews(environment, document.Database, ConstantList.Create(level),
            view.GetData(), new Factory<IResettableSceneGraphicsController>().Create(project), Default<IAssociativityCadObjectService>());

        using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
        using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
        Assert.Equal([entities[0].ObjectId], modelSpace.Object.NewIterator());
        Assert.True(environment.OpenCadObjectService.TryOpen(entities[0].ObjectId, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
        var draw = new RecordingWorldDraw();
        using (entity.ToCookie())
        {
            entity.WorldDraw(draw);
        }

        Assert.Equal(2, draw.Primitives.Count(p => p.Kind == "Polyline"));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A new product's level, as the project's drawable data creator makes its entry.
    /// </summary>
    private static IDataCacheEntry<IDrawableObjectData> Level(IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        Assert.True(repository.TryExecuteTransaction(access => access.NewProduct().TryAddPredefinedFamily<ILevel>(out _),
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<ILevel>(out var level));
        return new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project).Create(level, read);
    }

    /// <summary>
    /// The project's view entity factory, on the project's services; 219's product instance explorer provider is not in the
    /// build (a level is no product instance: the factory does not ask it).
    /// </summary>
    private static ViewEntityFactory Entities(IAsyncNestedLifetime project, ViewId viewId) => new(new Factory<IConcurrentDwgViewDataSynchronizer>().Create(project),
        new Factory<ICurrentLockedDocumentSwitcher>().Create(project), new Factory<IConcurrentEldezaLayersCreator>().Create(project), project,
        new Factory<IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator>>().Create(project),
        new Factory<IConcurrentCadContextExecutor>().Create(project), new Factory<IConcurrentDeferredVisibilityProgressTracker>().Create(project),
        Default<IConcurrentProductInstanceExplorerProvider>(), viewId);

    private static T Default<T>() => DispatchProxy.Create<T, Defaults>();

    /// <summary>
    /// A view's data and the services the level's drawing does not call, answering every call with its type's default.
    /// </summary>
    public class Defaults : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            targetMethod!.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
    }
}
