/*
 * Integration tests that open a project on a fresh temporary data folder, write families onto DWG
 * views in one repository transaction, and then poll client data caches until the background
 * pipeline has built the data they expect. Each test records the ids it creates inside the
 * transaction lambda, in locals declared outside it, so the assertions after the commit can look
 * entries up by those ids. DataOf turns a view's single predefined facade of a given type into its
 * drawable-family cache entry, waits for the data and checks the data's runtime type. NewLevel
 * builds the product that the level-bound instances are made from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers's leader, table reference and view clip reference controllers in an open project: the families a view holds get
/// their drawable data through the project's predefined drawable family controller, and an instance on a level the view
/// hides is filtered on it by the visibility controller; a view's user-defined layer reaches its instance's layers.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimCacheControllersPartFTests : IDisposable
{
    /// <summary>
    /// The GUID makes the folder unique per test-class instance, and xUnit creates a new instance
    /// for every test, so tests never share on-disk project data; Dispose removes the folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_view_s_leader_and_table_reference_get_their_drawable_data()
    {
        // The application is declared before the project, so the using declarations dispose the
        // project first and the application after it.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Set inside the transaction lambda, so they hold their defaults until the transaction has
        // run.
        ViewId viewId = default, sourceViewId = default;
        ProductInstanceId bound = default;
        // The assertion stops the test if the write did not go through, before any cache is polled
        // for ids that were never set.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var view = product.NewView<IProductSpaceDwgView>();
            viewId = view.Id;
            sourceViewId = product.NewView<IProductSpaceDwgView>().Id;
            // The leader is bound to an instance of a level product, so the leader's drawable data
            // has a bound instance to resolve.
            bound = product.NewProductInstance(NewLevel(access)).Id;
            // EditableFacade returns a facade whose SetProperty calls chain, so several properties
            // are set on the same family, as on the table reference below.
            view.AddPredefinedFamily<ISimpleLeader>().EditableFacade().SetProperty(leader => leader.IdOfBoundProductInstance, bound);
            view.AddPredefinedFamily<ITableReference>().EditableFacade()
                .SetProperty(reference => reference.SourceViewId, sourceViewId)
                .SetProperty(reference => reference.Transformation, TransformationMatrix.Identity);
        }, TransactionDescription.AddingProduct));

        // DataOf waits for the leader's drawable data; the cached bound instance carries an
        // untyped id, so the typed id is converted with AsUntyped before comparing.
        Assert.Equal(bound.AsUntyped(), DataOf<ISimpleLeader, ILeaderGraphicData<ISimpleLeader>>(project, viewId).BoundInstanceData!.Id);
        Assert.Equal(sourceViewId, DataOf<ITableReference, TableReferenceData>(project, viewId).SourceViewId);
    }

    [Fact]
    public async Task A_view_clip_reference_gets_its_data_and_its_source_view_lists_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ViewId viewId = default, sourceViewId = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var view = product.NewView<IProductSpaceDwgView>();
            viewId = view.Id;
            sourceViewId = product.NewView<IProductSpaceDwgView>().Id;
            // The clip gets an identity placement, an empty base contour and a height of 3 m.
            view.AddPredefinedFamily<IViewClipReference>().EditableFacade()
                .SetProperty(reference => reference.SourceViewId, sourceViewId)
                .SetProperty(reference => reference.Transformation, TransformationMatrix.Identity)
                .SetProperty(reference => reference.ContentTransformation, TransformationMatrix.Identity)
                .SetProperty(reference => reference.BaseContour, new List<Position3D>())
                .SetProperty(reference => reference.Height, Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3)));
        }, TransactionDescription.AddingProduct));

        var clip = DataOf<IViewClipReference, IViewClipReferenceData>(project, viewId);
        Assert.Equal(sourceViewId, clip.SourceViewId);
        // TargetViewCyclicDependencies names the view that hosts the clip, not the view it clips
        // from.
        Assert.Equal(viewId.AsUntyped(), clip.TargetViewCyclicDependencies.Id);
        // The collector pushes the source view's entry once it has the clip, as Eldeza.CadViewDocuments's redraw scheduler reads it.
        var sources = new Factory<IConcurrentDataCache<ISourceViewClipReferencesData>>().Create(project);
        ISourceViewClipReferencesData? sourceClips = null;
        // SpinUntil returns false once twenty seconds pass without success, which fails the
        // assertion; the out variable is filled by the try that succeeds.
        Assert.True(SpinWait.SpinUntil(() => sources.TryGetCachedData(sourceViewId.AsUntyped(), out sourceClips), TimeSpan.FromSeconds(20)));
        // Single fails if the source view lists no clip or more than one; the one clip must name
        // its host view.
        Assert.Equal(viewId, sourceClips!.Clips.Single().HostViewId);
    }

    [Fact]
    public async Task A_view_s_user_defined_layer_reaches_its_instance_s_layers()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ViewId viewId = default;
        ProductInstanceId duct = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var room = access.NewProduct();
            // The duct is an instance of a fresh, empty product placed inside the room product.
            duct = room.NewProductInstance(access.NewProduct()).Id;
            var view = room.NewView<IProductSpaceDwgView>();
            viewId = view.Id;
            view.AddPredefinedFamily<IProductInstanceUserDefinedLayer>().EditableFacade()
                .SetProperty(layer => layer.ProductInstanceId, duct)
                .SetProperty(layer => layer.LayerName, "Ducts");
        }, TransactionDescription.AddingProduct));

        // The cache is read without creating an entry: GetCacheEntryOrNull gives null until the
        // pipeline has made one, so the poll checks that an entry exists and that it has data.
        var cache = new Factory<IConcurrentDataCache<ProductInstanceUserDefinedLayersData>>().Create(project);
        ProductInstanceUserDefinedLayersData? layers = null;
        Assert.True(SpinWait.SpinUntil(() => cache.GetCacheEntryOrNull(duct.AsUntyped()) is { } entry && entry.TryGetData(out layers), TimeSpan.FromSeconds(20)));
        var ductLayer = layers!.Layers.Single();
        // Comparing tuples checks the view and the layer name in one assertion.
        Assert.Equal((viewId, "Ducts"), (ductLayer.ViewId, ductLayer.LayerName));
    }

    [Fact]
    public async Task An_instance_on_a_level_the_view_hides_is_filtered_on_the_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ModelId room = default;
        ViewId viewId = default;
        ProductInstanceId hidden = default, shown = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // The model id is kept so the product can be read back in the read connection below.
            room = product.Id.ModelId;
            viewId = product.NewView<IProductSpaceDwgView>().Id;
            // The two instances are made from two different level products, so one level can be
            // hidden while the other stays visible.
            hidden = product.NewProductInstance(NewLevel(access)).Id;
            shown = product.NewProductInstance(NewLevel(access)).Id;
        }, TransactionDescription.AddingProduct));
        InstanceId hiddenLevel;
        // The hidden instance's level family id only exists once the first transaction has
        // committed, and the selection written in the next transaction needs it.
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProduct(room, out var product));
            // The instance exposes exactly one ILevel facade, from the level product it instances;
            // its family id, made untyped, is the kind of id HiddenLevelIds takes.
            hiddenLevel = product.NestedInstances.Single(instance => instance.Id == hidden).GetPredefinedFacades<ILevel>().Single().FamilyId.AsUntyped();
        }

        // A second transaction gives the view a visible-levels selection that hides just the first
        // instance's level.
        Assert.True(repository.TryExecuteTransaction(access => access.GetProductView(viewId).AddPredefinedFamilyOrThrow<IVisibleLevelsSelection>().EditableFacade()
            .SetProperty(selection => selection.HiddenLevelIds, new List<InstanceId> { hiddenLevel }), TransactionDescription.AddingProduct));

        // GetOrAddDataCacheEntry creates the entries, so the visibility data is requested for both
        // instances before polling.
        var cache = new Factory<IConcurrentDataCacheWithCreation<IProductInstanceVisibilityData>>().Create(project);
        var hiddenEntry = cache.GetOrAddDataCacheEntry(hidden.AsUntyped());
        var shownEntry = cache.GetOrAddDataCacheEntry(shown.AsUntyped());
        IProductInstanceVisibilityData? shownData = null;
        // IsFilteredOn is part of the condition, so the wait goes on past any data that does not
        // yet filter the instance on the view.
        Assert.True(SpinWait.SpinUntil(() => hiddenEntry.TryGetData(out var data) && data.IsFilteredOn(viewId), TimeSpan.FromSeconds(20)));
        Assert.True(SpinWait.SpinUntil(() => shownEntry.TryGetData(out shownData), TimeSpan.FromSeconds(20)));
        // The shown instance's level is not in HiddenLevelIds, so its data must not filter it on
        // the view.
        Assert.False(shownData!.IsFilteredOn(viewId));
    }

    /// <summary>
    /// Reads the view, fetches or adds the drawable-family cache entry of its TFacade family, waits
    /// up to twenty seconds for data and returns it as TData. Single fails if the view holds no
    /// such facade or several; IsAssignableFrom fails the test if the data is of another type.
    /// </summary>
    private static TData DataOf<TFacade, TData>(Eldeza.Container.ILifetime project, ViewId viewId) where TFacade : class, IPredefinedFamilyFacade
    {
        IDataCacheEntry<IDrawableFamilyData> entry;
        // The read connection is disposed before the wait; only the cache entry handle is used
        // after it.
        using (var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection())
        {
            Assert.True(read.TryGetProductView(viewId, out var view));
            entry = new Factory<IConcurrentPredefinedDrawableFamilyDataCacheController>().Create(project).GetOrAddDataCacheEntry(view.GetPredefinedFacades<TFacade>().Single().FamilyId);
        }

        IDrawableFamilyData? data = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out data), TimeSpan.FromSeconds(20)));
        return Assert.IsAssignableFrom<TData>(data);
    }

    /// <summary>
    /// Returns a new product with a level family and a space graphic model; AddFamilyOrThrow throws
    /// if a family cannot be added. The method is internal so other test classes in the assembly
    /// can build levels the same way.
    /// </summary>
    internal static IProduct NewLevel(Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access)
    {
        var level = access.NewProduct();
        level.AddFamilyOrThrow<ILevel>();
        level.AddFamilyOrThrow<ISpaceGraphicModel>();
        return level;
    }

    /// <summary>
    /// Deletes the data folder only when it exists, so a test that stopped before creating it
    /// leaves nothing to clean up.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
