/*
 * End-to-end test for template graphic symbols: a DWG view whose current view template matches a
 * placed instance gets the template's graphic symbol drawn on that instance once it is opened on
 * the host. NewTemplatePlacingSymbol builds the template product as a chain: a layout instance
 * with the symbol on it, a matcher for that layout, an instance filter owned by the matcher, and a
 * family filter owned by the instance filter. The test then waits for the client repository to
 * list the view, opens it as a DWG document, and polls the view's template drawing data cache
 * while it runs the host's pending work. Add is the shared helper for adding a predefined family
 * and getting its editable setter.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.CommonValueObjects;
using Eldeza.Container.Implementation;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's DWG view template drawing data: a view whose current DWG view template matches a placed product instance to a
/// layout gets, when opened on the host, the template's graphic symbol placed on that instance by Eldeza.ModelsRepository.FamiliesByTemplate's creator (Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's
/// updater, driven by Eldeza.Bim.CacheControllers's template subscriber and the open drawing view command's cache synchronizers), its drawable
/// data built by Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's factories into the view's template drawing data that Eldeza.CadViewDocuments's refresher draws.
/// </summary>
public sealed class FamiliesByViewTemplateDrawingTests : IDisposable
{
    /// <summary>
    /// Unique temp folder per test instance, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_view_opened_on_the_host_draws_its_template_s_graphic_symbol_on_the_matched_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The facade schema is resolved from the application lifetime, not the project, and gives
        // the predefined family descriptions the template needs.
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        // Ids are assigned inside the transaction lambda and read after it.
        ProductInstanceId placed = default;
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The template's symbol id is not needed here; only the template product is kept.
            var templateProduct = NewTemplatePlacingSymbol(access, schema, "damper.dwg", TransformationMatrix.Identity, out _);

            var room = access.NewNamedProduct("Room", null);
            var damper = access.NewProduct();
            // Naming the damper gives it a product name family, which is what the template's
            // family filter looks for, so its instance is matched.
            damper.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Damper");
            // The damper is placed in the room; this instance is the one the symbol should land
            // on.
            placed = room.NewProductInstance(damper).Id;
            var view = room.NewView<IProductSpaceDwgView>();
            Assert.True(view.TryAddPredefinedFamily<IViewPath>(out var path));
            path.EditableFacade().SetProperty(p => p.ViewName, "Plan");
            // "Plan.dwg" is read back later from the client's view data to open the drawing.
            view.AddPredefinedFamilyOrThrow<IDwgViewParameters>().EditableFacade().SetProperty(p => p.DwgFileName, "Plan.dwg");
            view.AddPredefinedFamilyOrThrow<ISpaceDwgViewParameters>();
            Assert.True(view.TryAddPredefinedFamily<ICurrentDwgViewTemplate>(out var current));
            // The view's current template is chosen by the template product's id.
            current.EditableFacade().SetProperty(t => t.TemplateProductId, templateProduct.Id);
            viewId = view.Id;
        }, TransactionDescription.AddingProduct));
        var drawingData = new Factory<IConcurrentDataCacheWithCreation<DrawingDataByDwgViewTemplate>>().Create(project);
        // Nothing is cached for the view before it is opened.
        Assert.False(drawingData.TryGetCachedData(viewId.AsUntyped(), out _));

        // Opened as the project explorer opens a view it lists (Eldeza.Bim.CacheControllers's controllers fill the project's data): by its data's
        // drawing file name; Eldeza.CadViewDocuments's refresher then asks for the drawing's caches through Eldeza.Editor.Basic.Events's open drawing view command.
        var projectData = new Factory<IConcurrentClientRepository>().Create(project);
        ISpaceDwgViewData? viewData = null;
        // Spins for up to 20 s until the client's products data lists the view with space DWG view
        // data; the assignment inside the predicate captures that data, which is why viewData is
        // nullable and is then used with !.
        Assert.True(SpinWait.SpinUntil(() => projectData.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(viewId) && v.TryGetData(out var d) && (viewData = d as ISpaceDwgViewData) is not null)),
            TimeSpan.FromSeconds(20)));
        // The document is opened by view id, with the file name and the projection flag taken from
        // the view's data.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, viewData!.DwgFileName, viewData.ShowProjection), out var document));
        IDataCacheEntry<IGraphicSymbolData>? drawn = null;
        // Spins for up to 30 s until the view's drawing data holds an element graphic symbol
        // entry.
        Assert.True(SpinWait.SpinUntil(() =>
        {
            // Each spin first runs the work pending on the host's context executor, so work posted
            // there moves on while the test thread waits.
            application.Host.ContextExecutor.RunPending();
            // Takes the first cached entry whose data is element graphic symbol data, or null
            // while the view has no drawing data yet.
            drawn = drawingData.TryGetCachedData(viewId.AsUntyped(), out var data)
                ? data.GraphicSymbolsData.AllDataCacheEntries.FirstOrDefault(e => e.GetData() is IElementGraphicSymbolData)
                : null;
            return drawn is not null;
        }, TimeSpan.FromSeconds(30)));

        // Only the ending of the symbol path is checked.
        Assert.EndsWith("damper.dwg", Assert.IsAssignableFrom<IElementGraphicSymbolData>(drawn!.GetData()).GraphicSymbolPath);

        // The opened document is expected to close without refusal.
        Assert.True(application.Host.DocManager.Close(document));
    }

    /// <summary>
    /// A DWG view template ("Plans") whose one matcher sends every instance holding a product name to its layout ("Front"),
    /// and whose view places the given graphic symbol on that layout; gives the template's symbol.
    /// </summary>
    internal static IProduct NewTemplatePlacingSymbol(RepositoryWriteAccess access, IConcurrentFamilyFacadeSchema schema, string symbolFile,
        TransformationMatrix placement, out FamilyId symbol)
    {
        // The product name facade is the family the template's family filter requires.
        var named = schema.GetPredefinedFamilyDescription(typeof(IProductName))!.FacadeId;
        var templateProduct = access.NewProduct();
        // Giving the product the view template family is what makes it a DWG view template.
        Assert.True(templateProduct.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(IDwgViewTemplate))!, out _));
        templateProduct.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Plans");
        var layoutProduct = access.NewProduct();
        Assert.True(layoutProduct.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(IDwgViewTemplateGraphicalLayout))!, out _));
        layoutProduct.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Front");
        // The layout product is placed inside the template product; this instance's id ties the
        // symbol and the matcher to the layout.
        var layout = templateProduct.NewProductInstance(layoutProduct).Id;
        var templateView = templateProduct.NewView<IProductSpaceDwgView>();
        templateView.AddPredefinedFamilyOrThrow<IDwgViewParameters>();
        // The symbol sits on the template's own view and is bound to the layout instance through
        // HiddenObjectId.
        var templateSymbol = templateView.AddPredefinedFamily<IElementGraphicSymbol>();
        templateSymbol.EditableFacade()
            .SetProperty(s => s.HiddenObjectId, layout)
            .SetProperty(s => s.GraphicSymbol, new GraphicSymbolPath(symbolFile))
            .SetProperty(s => s.Transformation, placement);
        symbol = templateSymbol.Id;
        var matcher = Add<IDwgViewTemplateGraphicalLayoutMatcher>(templateProduct, schema, out var matcherId);
        // The matcher points at the layout; 0 is its serial number within the template.
        matcher.SetProperty(m => m.GraphicalLayoutId, layout).SetProperty(m => m.SerialNumberInViewTemplate, 0);
        // The instance filter belongs to the matcher through GraphicalLayoutMatcherId and is its
        // entry number 0.
        Add<IDwgViewTemplateInstanceFilter>(templateProduct, schema, out var filterId)
            .SetProperty(f => f.GraphicalLayoutMatcherId, matcherId.AsUntyped()).SetProperty(f => f.SerialNumberInGraphicalLayoutMatcher, 0);
        // The family filter belongs to the instance filter and accepts an instance whose own
        // families contain the product name facade.
        Add<IDwgViewTemplateFamilyFilter>(templateProduct, schema, out _)
            .SetProperty(f => f.OwningInstanceFilterId, filterId.AsUntyped())
            .SetProperty(f => f.SelectedFamilyFacadeId, named)
            .SetProperty(f => f.FamilyCondition, FilterByFamilyCondition.Contains)
            .SetProperty(f => f.FamilyLocation, FamilyLocation.Self)
            .SetProperty(f => f.AbsenceFamilyLocation, AbsenceFamilyLocation.Self);
        return templateProduct;
    }

    /// <summary>
    /// Adds the predefined family for TFacade by its schema description and returns its editable
    /// setter; the assertion fails the test if the family cannot be added or is not a predefined
    /// family.
    /// </summary>
    internal static IFamilyFacadePropertiesSetter<TFacade> Add<TFacade>(IProduct product, IConcurrentFamilyFacadeSchema schema, out FamilyId id)
        where TFacade : class, IPredefinedFamilyFacade
    {
        Assert.True(product.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(TFacade))!, out var family));
        id = family.Id;
        return Assert.IsAssignableFrom<IPredefinedFamily>(family.AsRepositoryObject()).AsEditable<TFacade>();
    }

    /// <summary>
    /// Deletes the test's temp folder if the application created it.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
