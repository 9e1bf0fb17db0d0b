/*
 * Follows the paste of view entities into a repository clone in three steps. First, a space view's
 * data is made by its document controller into the cache the cloner reads. Second, the
 * clone-source resolver analyses a paste back into the view's own product. Third, a full host
 * paste of a drawn instance ends as a new nested instance in the room product. The repository and
 * data caches fill asynchronously, so each step polls with SpinWait.SpinUntil or bounds a wait
 * with WaitAsync before asserting. The NewSpaceView helper gives each view its path, drawing and
 * space view parameters.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Eldeza.Functional;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadCloning's paste of view entities into a repository clone: the destination view's data, which the cloner reads from the
/// project's view data cache, made by Eldeza.Bim.CacheControllers's space view document controller; the paste's analysis by Eldeza.Constructions.CommandHandlers's handler; and
/// the whole paste on the host, followed by Eldeza.CadCloning's reactor to Eldeza.Editor.Basic.Reactors's clone handler.
/// </summary>
public sealed class ViewEntitiesPasteTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_space_view_s_data_is_made_by_its_document_controller_into_the_cache_the_paste_reads()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        ProductId room = default;
        // Ids are captured inside the transaction lambda and used only after it returns true.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            room = product.Id;
            viewId = NewSpaceView(product, "Plan").Id;
        }, TransactionDescription.AddingProduct));

        // The product data controller asks for each view's entry (the space view's accessor); the cloner then finds it.
        var entry = new Factory<IConcurrentDataCacheWithCreation<ISpaceDwgViewData>>().Create(project).GetOrAddDataCacheEntry(viewId.AsUntyped());
        // The entry may exist before its data does, so the test polls for up to 20 seconds until
        // TryGetData succeeds.
        ISpaceDwgViewData? data = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out data), TimeSpan.FromSeconds(20)));
        Assert.True(new Factory<IConcurrentDataCache<ISpaceDwgViewData>>().Create(project).TryGetCacheEntry(viewId.AsUntyped(), out var found));
        // The creating cache and the plain cache must share the same entry instance for this view.
        Assert.Same(entry, found);
        // The view name comes from the path family, and the owning product from the data's
        // product-owned interface.
        Assert.Equal(("Plan", room), (data!.Path.ViewName, Assert.IsAssignableFrom<IProductOwnedViewData>(data).ProductId));
    }

    [Fact]
    public async Task The_analysis_of_a_paste_back_into_its_own_product_is_answered_and_leaves_the_pasted_sources_as_they_are()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        ProductId room = default;
        ProductInstanceId duct = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            room = product.Id;
            // The duct is an instance of a new empty product nested in the room.
            duct = product.NewProductInstance(access.NewProduct()).Id;
            viewId = NewSpaceView(product, "Plan").Id;
        }, TransactionDescription.AddingProduct));
        // One pasted source, the duct, moved 1 m along X with identity axes.
        var sources = ConstantList.Create(new CloneSourceInfo(new ProductInstanceOrFamilyId(duct),
            new TransformationMatrix(new Position3D(Meter.FromMeter(1), Meter.FromMeter(0), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis)));

        // The cloner hands the pasted sources to the project's resolver, which asks Eldeza.Constructions.CommandHandlers's handler through the bus.
        var resolver = new Factory<ICloneSourcesResolver>().Create(project);
        // Run on the thread pool so WaitAsync can bound the wait to 30 seconds.
        var resolved = await Task.Run(() => resolver.Resolve(room.ModelId, viewId, sources)).WaitAsync(TimeSpan.FromSeconds(30));

        // On failure, the resolver's message becomes the assertion's message.
        Assert.True(resolved.TryGetValue(out var pasted, out var message), message);
        // The resolved sources must equal the given ones, element for element.
        Assert.Equal(sources.AsReadOnly(), pasted.AsReadOnly());
    }

    [Fact]
    public async Task A_view_entity_pasted_on_the_host_into_its_view_s_drawing_is_cloned_in_the_repository_into_the_view_s_product()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        ProductId room = default;
        ProductId component = default;
        ProductInstanceId duct = default;
        // The instance's placement, which the clone is expected to keep: a translation of (2, 3,
        // 0) m.
        var at = new TransformationMatrix(new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            room = product.Id;
            var componentProduct = access.NewProduct();
            // The component needs a graphic model family, or the instance would have no
            // transformation to set or read back.
            componentProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            component = componentProduct.Id;
            var instance = product.NewProductInstance(componentProduct);
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(m => m.Transformation, at);
            duct = instance.Id;
            viewId = NewSpaceView(product, "Plan").Id;
        }, TransactionDescription.AddingProduct));

        // The view's and the instance's data as their controllers make them once asked (the product data controller asks for the view's).
        var view = new Factory<IConcurrentDataCacheWithCreation<ISpaceDwgViewData>>().Create(project).GetOrAddDataCacheEntry(viewId.AsUntyped());
        var instance = new Factory<IConcurrentDataCacheWithCreation<IProductInstanceData>>().Create(project).GetOrAddDataCacheEntry(duct.AsUntyped());
        // Both entries must hold data before drawing, or the refresh would have nothing to draw.
        Assert.True(SpinWait.SpinUntil(() => view.TryGetData(out _) && instance.TryGetData(out _), TimeSpan.FromSeconds(20)));
        // The view's drawing opened and attached on the host, the instance drawn into it.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "Plan.dwg", false), out var document));
        // Attaching registers the document for the view, so the container can find it by database
        // id.
        new Factory<IConcurrentDwgDocumentAttacher>().Create(project).AttachToDocumentOrThrow(environment, document, viewId);
        Assert.True(new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project).TryGetDocument(document.Database.Id, out var attached));
        // The refresh draws the one instance and records its entity in the document's object id
        // map.
        attached.FullRefresh(environment, new FullRefreshDrawingData(
            ConstantDictionary.Create((duct.AsUntyped(), (IDataCacheEntry<IDrawableObjectData>)instance)), view));
        Assert.True(attached.DwgViewDocumentObjectIdMap.TryGetObjectId(duct.AsUntyped(), out var entity));

        // The host's paste of the entity into the same drawing: the deep clone, then the command's end.
        var pasted = application.Host.PasteEntities(document.Database, [entity], document);

        (ProductId Product, Position3D At)[] clones = [];
        // Polls for up to 30 seconds, opening a new read connection each round. It collects the
        // room's nested instances other than the original, each with its product and translation.
        Assert.True(SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection();
            clones = read.TryGetProduct(room, out var product)
                ? ((IReadOnlyProductInstanceComposition)product).NestedInstances.Where(i => i.Id != duct)
                    .Select(i => (i.Product.Id, i.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation.Translation)).ToArray()
                : [];
            return clones.Length > 0;
        }, TimeSpan.FromSeconds(30)));
        // Exactly one clone, of the component product, at the original's translation of (2, 3, 0)
        // m.
        Assert.Equal((component, at.Translation), Assert.Single(clones));
        // The pasted placeholder is erased at the command's end.
        Assert.False(environment.OpenCadObjectService.TryOpen(Assert.Single(pasted).Value, OpenMode.ForRead, out SpaceRigidViewEntity? _));
    }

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
    /// A space view with its path, drawing and space view parameters, as Eldeza.Editor.Basic.Reactors's view creator adds them.
    /// </summary>
    internal static IProductSpaceDwgView NewSpaceView(Eldeza.ModelsRepository.Products.IProduct product, string name)
    {
        // For a name of "Plan", the drawing file name is "Plan.dwg" and the view name is "Plan".
        var view = product.NewView<IProductSpaceDwgView>();
        ((IProductView)view).AddPredefinedFamilyOrThrow<IDwgViewParameters>().EditableFacade().SetProperty(p => p.DwgFileName, name + ".dwg");
        ((IProductView)view).AddPredefinedFamilyOrThrow<ISpaceDwgViewParameters>();
        ((IProductView)view).AddPredefinedFamilyOrThrow<IViewPath>().EditableFacade().SetProperty(p => p.ViewName, name);
        return view;
    }
}
