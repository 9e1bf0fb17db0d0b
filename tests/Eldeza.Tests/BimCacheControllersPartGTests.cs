/*
 * Tests that the name of a DWG view template product reaches its cached view design template and
 * is rebuilt after a rename, and that renaming a view updates a cached record of its instances
 * matched to several layouts. The second test seeds that record directly through the controller's
 * UpdateCacheForView before renaming, so the poll observes the rename reaching an entry that
 * already exists. Both tests commit a transaction and then poll cache entries for up to twenty
 * seconds.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DwgViewTemplate.Matching;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers's view design template controller and named view subscriber in an open project: a DWG view template product
/// reaches Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's view design template cache, and a change of the template is built into the cached entry again; a
/// renamed view's new name reaches Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's cache of its instances that match several graphical layouts.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimCacheControllersPartGTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_dwg_view_template_change_reaches_its_view_design_template()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The template family is added by the description the schema on the application lifetime
        // gives for IDwgViewTemplate, not by its facade type; the ! accepts that the description
        // is found.
        var dwgViewTemplate = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime).GetPredefinedFamilyDescription(typeof(IDwgViewTemplate))!;
        ProductId template = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            Assert.True(product.TryAddFamily(dwgViewTemplate, out _));
            product.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Plans");
            template = product.Id;
        }, TransactionDescription.AddingProduct));

        // The entry is keyed by the template product's untyped id and created if absent.
        var entry = new Factory<IConcurrentDataCacheWithCreation<ViewDesignTemplate>>().Create(project).GetOrAddDataCacheEntry(template.AsUntyped());
        // The name is part of the condition, so the wait goes on until the built data carries
        // "Plans"; the next line then checks that the data names its template product.
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out var data) && data.TemplateName == "Plans", TimeSpan.FromSeconds(20)));
        Assert.True(entry.TryGetData(out var built) && built.TemplateId == template);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The product is looked up by the model id saved from the first transaction.
            Assert.True(access.TryGetProduct(template.ModelId, out var product));
            // GetOrAddFamily returns the name family added earlier, so this renames the template
            // rather than adding a second name.
            product.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Sections");
        }, TransactionDescription.AddingProduct));

        // The same entry must change from "Plans" to "Sections", which shows the entry is built
        // again after the change.
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out var data) && data.TemplateName == "Sections", TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task A_renamed_view_s_name_reaches_its_instances_with_several_matched_layouts()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId view = default;
        ProductInstanceId duct = default, layout = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The template product, named "Plans", holds an instance of a layout product named
            // "Front"; that instance's id is the layout used in the seeded selection.
            var template = access.NewProduct();
            template.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Plans");
            var layoutProduct = access.NewProduct();
            layoutProduct.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Front");
            layout = template.NewProductInstance(layoutProduct).Id;
            var room = access.NewProduct();
            duct = room.NewProductInstance(access.NewProduct()).Id;
            var dwgView = room.NewView<IProductSpaceDwgView>();
            // The view's current template points at the template product, and its view path gives
            // it the name "Plan".
            Assert.True(dwgView.TryAddPredefinedFamily<ICurrentDwgViewTemplate>(out var current));
            current.EditableFacade().SetProperty(t => t.TemplateProductId, template.Id);
            Assert.True(dwgView.TryAddPredefinedFamily<IViewPath>(out var path));
            path.EditableFacade().SetProperty(p => p.ViewName, "Plan");
            view = dwgView.Id;
        }, TransactionDescription.AddingProduct));
        // Seeds the cache for the view: the duct maps to a selection of the layout instance among
        // the two candidate names "Front" and "Side".
        new Factory<IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController>().Create(project).UpdateCacheForView(view,
            ConstantDictionary.Create((duct, GraphicalLayoutSelectionResult.Selected(layout, ConstantList.Create("Front", "Side")))), false);

        // Only the view path changes here; the template and layout names stay as written.
        Assert.True(repository.TryExecuteTransaction(access => access.GetProductView(view).GetPredefinedFamilyOrThrow<IViewPath>().EditableFacade()
            .SetProperty(p => p.ViewName, "Ground floor"), TransactionDescription.AddingProduct));

        // The entry is keyed by the server repository id, and its data is indexed by view and then
        // by instance, as the lookups below show.
        var entry = new Factory<IConcurrentDataCacheWithCreation<ProductInstancesOnViewWithMultipleDwgViewLayouts>>().Create(project)
            .GetOrAddDataCacheEntry(new Factory<IConcurrentServerRepository>().Create(project).RepositoryId);
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out var data) && data.ProductInstancesWithMultipleDwgViewLayouts[view][duct].ViewName == "Ground floor",
            TimeSpan.FromSeconds(20)));
        Assert.True(entry.TryGetData(out var renamed));
        var instance = renamed.ProductInstancesWithMultipleDwgViewLayouts[view][duct];
        // The template and layout names in the rebuilt record come from the two products' name
        // families.
        Assert.Equal(("Plans", "Front"), (instance.DwgViewTemplateName, instance.SelectedLayoutName));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
