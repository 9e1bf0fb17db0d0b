using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 055's paste of view entities into a repository clone, as far as it runs: the destination view's data, which the
/// cloner reads from the project's view data cache, made by 199's space view document controller.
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
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            room = product.Id;
            viewId = NewSpaceView(product, "Plan").Id;
        }, TransactionDescription.AddingProduct));

        // The product data controller asks for each view's entry (the space view's accessor); the cloner then finds it.
        var entry = new Factory<IConcurrentDataCacheWithCreation<ISpaceDwgViewData>>().Create(project).GetOrAddDataCacheEntry(viewId.AsUntyped());
        ISpaceDwgViewData? data = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out data), TimeSpan.FromSeconds(20)));
        Assert.True(new Factory<IConcurrentDataCache<ISpaceDwgViewData>>().Create(project).TryGetCacheEntry(viewId.AsUntyped(), out var found));
        Assert.Same(entry, found);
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
            duct = product.NewProductInstance(access.NewProduct()).Id;
            viewId = NewSpaceView(product, "Plan").Id;
        }, TransactionDescription.AddingProduct));
        var sources = ConstantList.Create(new CloneSourceInfo(new ProductInstanceOrFamilyId(duct),
            new TransformationMatrix(new Position3D(Meter.FromMeter(1), Meter.FromMeter(0), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis)));

        // The cloner hands the pasted sources to the project's resolver, which asks 189's handler through the bus.
        var resolver = new Factory<ICloneSourcesResolver>().Create(project);
        var resolved = await Task.Run(() => resolver.Resolve(room.ModelId, viewId, sources)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(resolved.TryGetValue(out var pasted, out var message), message);
        Assert.Equal(sources.AsReadOnly(), pasted.AsReadOnly());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A space view with its path, drawing and space view parameters, as 205's view creator adds them.
    /// </summary>
    internal static IProductSpaceDwgView NewSpaceView(Eldeza.ModelsRepository.Products.IProduct product, string name)
    {
        var view = product.NewView<IProductSpaceDwgView>();
        ((IProductView)view).AddPredefinedFamilyOrThrow<IDwgViewParameters>().EditableFacade().SetProperty(p => p.DwgFileName, name + ".dwg");
        ((IProductView)view).AddPredefinedFamilyOrThrow<ISpaceDwgViewParameters>();
        ((IProductView)view).AddPredefinedFamilyOrThrow<IViewPath>().EditableFacade().SetProperty(p => p.ViewName, name);
        return view;
    }
}
