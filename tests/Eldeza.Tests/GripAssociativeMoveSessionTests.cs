using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.AssociativityObjects;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Xunit;
using static Eldeza.Tests.AssociativityRepoObjectServiceTests;

namespace Eldeza.Tests;

/// <summary>
/// 115's associative move session, as a grip drag on a drawn product runs it (068's job): the view document's
/// associativity service opens the session over the selection, the drag previews the product moved and its connected duct
/// stretched in the drawing, the drop moves the real objects, and the session's close takes the preview away. The
/// product list and the traces graph are pushed into their caches as 199's controllers would fill them.
/// </summary>
public sealed class GripAssociativeMoveSessionTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_grip_drag_on_a_drawn_product_previews_it_moved_with_its_duct_stretched_and_the_drop_moves_them()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var model = new ModelId(Guid.NewGuid());
        var viewId = new ViewId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid())));
        var (view, _) = ViewDocumentModelDrawingTests.SpaceViewAndLevel(project, viewId);
        var (product, _) = ViewDocumentModelDrawingTests.LevelInstance(project, P(2, 0));
        var (duct, _) = ViewDocumentModelDrawingTests.LevelInstance(project, P(0, 0));
        var modelProduct = new InstanceId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid())));
        new Factory<IConcurrentDataCacheInternal<IProjectData>>().Create(project).PushData(new Factory<IConcurrentServerRepository>().Create(project).RepositoryId,
            new ProjectData(new[] { CachelessDataCacheEntry.FromData(modelProduct, (IProductData)new AssociativityRepoObjectServiceTests.Product(modelProduct)) }));
        new Factory<IConcurrentDataCacheInternal<TracesGraph>>().Create(project).PushData(modelProduct,
            Graph((new Trace(new ProductInstanceId(duct.Id.DataObjectId), P(0, 0), P(2, 0)), new[] { new Joint(new ProductInstanceId(product.Id.DataObjectId), P(2, 0)) })));
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        new Factory<IConcurrentDwgDocumentAttacher>().Create(project).AttachToDocumentOrThrow(environment, document, viewId);
        Assert.True(new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project).TryGetDocument(document.Database.Id, out var attached));
        attached.FullRefresh(environment, new FullRefreshDrawingData(ConstantDictionary.Create((product.Id, product), (duct.Id, duct)), view));
        Assert.True(attached.DwgViewDocumentObjectIdMap.TryGetObjectId(product.Id, out var productEntity));
        var openService = environment.OpenCadObjectService;
        var service = attached.AssociativityCadObjectService;

        var drawn = ModelSpace(environment, document);
        service.OpenSession(new SelectedObjectIdsCollection([productEntity]));
        Assert.True(service.GetSession().TryTransformFakeObjects(openService, document.Database, product.Id, P(2, 0), V(1, 1), 1));

        var preview = ModelSpace(environment, document).Except(drawn).ToArray();
        Assert.Equal(2, preview.Length);
        Assert.Contains(preview, id => openService.TryOpen(id, OpenMode.ForRead, out SchematicTraceEntity? _));
        var copy = preview.Single(id => openService.TryOpen(id, OpenMode.ForRead, out SpaceRigidViewEntity? _));
        using (var copyCookie = openService.OpenOrThrow<SpaceRigidViewEntity>(copy, OpenMode.ForRead))
        {
            Assert.Equal(new CadPoint3D(1, 1, 0), copyCookie.Object.LocalTransformMatrix.Origin);
        }

        Assert.True(service.GetSession().TryTransformRealObjects(openService, product.Id, P(2, 0), V(1, 1)));
        service.CloseSession(openService);
        Assert.Empty(ModelSpace(environment, document).Intersect(preview));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static ObjectId[] ModelSpace(CadEnvironment environment, CadDocumentCookie document)
    {
        using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
        using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
        return modelSpace.Object.NewIterator().ToArray();
    }
}
