/*
 * Tests the reset command on a symbol that a view's DWG template placed. In one transaction, the
 * test builds a template product placing a Damper.dwg symbol at x = 1 m and a room view that uses
 * that template. It moves the room's Damper instance's templated symbol to x = 7 m. It waits until
 * the client repository holds the view's data, then opens the view as a drawing on the test host.
 * It polls the model space until an entity with a by-view-template representation appears, selects
 * it, and invokes the command by group and name. Finally it polls the repository until the symbol
 * reads 1 m again, then closes the drawing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewDocuments;
using Eldeza.CommonValueObjects;
using Eldeza.Container.Implementation;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's position reset typed on the host's command table while a project's view is open as a drawing: Eldeza.CadProjectDemo.Commands's selector
/// takes the picked graphic symbol that the view's DWG view template placed on an instance (drawn by Eldeza.CadViewDocuments from Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's
/// template drawing data), and Eldeza.Editor.Basic.Reactors's handler clears the symbol's own position so that it reads the template's again.
/// </summary>
public sealed class ResetToTemplatedCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_moved_symbol_placed_by_the_view_s_template_and_picked_on_its_drawing_is_put_back_at_the_template_s_position()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (viewId, templated) = NewViewWithTemplatedSymbol(repository, new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime));
        // 7 m confirms the symbol's own position is in place before the reset.
        Assert.Equal(7.0, X(repository, templated));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Polls until the client repository's products include this view with its data loaded,
        // before the drawing is opened.
        await Poll.Until(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(viewId) && v.TryGetData(out _))));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "Plan.dwg", false), out var document));
        // The open service comes from a CAD environment created over the host.
        var openService = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment()).OpenCadObjectService;

        // The template's symbol reaches the drawing once the view's template drawing data is made.
        ObjectId symbolId = default;
        await Poll.Until(() =>
        {
            // Runs the work queued on the host's context executor, so drawing updates can reach
            // the database between polls.
            host.ContextExecutor.RunPending();
            // The block table and model space are opened on each poll and disposed before the
            // next.
            using var blockTable = openService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = openService.OpenModelSpaceOrThrow(blockTable.Object);
            // Takes the first model-space entity that has a by-view-template representation. The
            // id stays null until the symbol is drawn.
            symbolId = modelSpace.Object.NewIterator().FirstOrDefault(id =>
                openService.TryGetTemplatedFamilyViewRepresentation(id, FamilyByTemplateKind.ByViewTemplate, out _));
            return !symbolId.IsNull;
        });
        // The selection holds only the symbol, which is what the command's selector reads.
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(symbolId, [])]));

        // Invokes the command through the host's command manager, with its group and name, on the
        // open document.
        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_RESET_OPTION_POSITION_TO_TEMPLATED", host.CreateEnvironment(), document);

        // 1.0 is the template's x in metres. The repository is polled until the symbol reads it
        // again.
        await Poll.Until(() => X(repository, templated) == 1.0);
        // Close returns true when the document closes.
        Assert.True(host.DocManager.Close(document));
    }

    /// <summary>
    /// A room's view whose DWG view template puts a damper symbol, one metre along X, on each instance holding a product
    /// name; the room's damper instance's symbol by that template is moved to seven metres.
    /// </summary>
    private static (ViewId View, FamilyId Templated) NewViewWithTemplatedSymbol(IConcurrentRepository repository, IConcurrentFamilyFacadeSchema schema)
    {
        ViewId viewId = default;
        FamilyId templated = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The template places Damper.dwg one metre along X on each instance that holds a
            // product name.
            var templateProduct = FamiliesByViewTemplateDrawingTests.NewTemplatePlacingSymbol(access, schema, "Damper.dwg",
                new TransformationMatrix(Point(1), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis), out var template);

            var room = access.NewNamedProduct("Room", null);
            // The room nests one Damper instance; its id feeds the templated family id below.
            var damper = room.NewProductInstance(access.NewNamedProduct("Damper", null)).Id;
            var view = ViewEntitiesPasteTests.NewSpaceView(room, "Plan");
            // The view's current template family points at the template product.
            Assert.True(((IProductView)view).TryAddPredefinedFamily<ICurrentDwgViewTemplate>(out var current));
            current.EditableFacade().SetProperty(t => t.TemplateProductId, templateProduct.Id);
            viewId = view.Id;

            // The symbol's family id is computed from the template, the instance and the view. The
            // next line checks that the family already exists in this transaction.
            templated = FamilyByTemplateIdProvider.CreateFamilyIdByViewTemplate(template, damper, viewId);
            Assert.True(access.TryGetPredefinedFamily(templated, out var family));
            // Every property of the family is unlocked before the symbol gets its own
            // transformation below.
            foreach (var property in family.GetProperties())
            {
                property.UnlockAcrossAllPreviousContexts();
            }

            // Moving the symbol to x = 7 m gives it the position that the reset must clear.
            family.AsEditable<IElementGraphicSymbol>()
                .SetProperty(symbol => symbol.Transformation, new TransformationMatrix(Point(7), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
        }, TransactionDescription.AddingProduct));
        return (viewId, templated);
    }

    private static double X(IConcurrentRepository repository, FamilyId symbol)
    {
        // A fresh read connection is opened on each call, so each poll reads the repository again.
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetPredefinedFamily(symbol, out var family));
        // Returns the symbol's X as the value compared against the metre values given to Point.
        return family.AsPredefined<IElementGraphicSymbol>().Facade().Transformation.Translation.X.Value;
    }

    /// <summary>
    /// Builds a point x metres along X, with y and z at zero.
    /// </summary>
    private static Position3D Point(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
