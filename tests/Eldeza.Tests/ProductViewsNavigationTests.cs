/*
 * Creates a product that holds a space view and an instance of a second product, waits until the
 * explorer lists that second product, and opens the view's drawing on the host. It then polls the
 * open view documents until the instance maps to a drawing object, selects that object and invokes
 * the show-component command through the host's command manager. The explorer's item-selected
 * event is captured and polled until it reports the instance's product, and the document is closed
 * at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's navigation commands through Eldeza.ProductViewsNavigation's navigators: the show product command typed on the host with an instance
/// picked in a view's open drawing selects the instance's product in the project explorer's tree.
/// </summary>
public sealed class ProductViewsNavigationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_product_of_an_instance_picked_in_a_view_is_selected_in_the_explorer_by_the_typed_command()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        ProductId damperProduct = default;
        ProductInstanceId damper = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
            var damperModel = access.NewNamedProduct("Damper", null);
            damperProduct = damperModel.Id;
            // The instance belongs to the Supply product, whose view the drawing opens.
            damper = product.NewProductInstance(damperModel).Id;
        }, TransactionDescription.AddingProduct));
        var explorer = new Factory<IConcurrentProjectExplorerViewModelProvider>().Create(project).ProjectExplorerViewModel;
        // Waits until the explorer's model items include the damper product before listening for
        // selections.
        await Poll.UntilRead(() => explorer.RepositoryItem?.GetModelItems().Any(item => item.Id == damperProduct) ?? false);
        object? selected = null;
        // Keeps the last item the explorer reports as selected.
        explorer.OnItemSelected += (_, args) => selected = args.Item;

        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var documents = new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project);
        ObjectId damperObjectId = default;
        // Makes up to 400 passes of 50 ms, about 20 s in all, and runs the host's pending context
        // work on each pass until the view document maps the instance to an object id.
        for (var i = 0; i < 400 && damperObjectId.IsNull; i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            if (!documents.TryGetDocument(viewId, out var attached) ||
                !attached.DwgViewDocumentObjectIdMap.TryGetObjectId(damper.AsUntyped(), out damperObjectId))
            {
                // A failed lookup resets the id, so the loop condition keeps waiting.
                damperObjectId = default;
            }
        }

        Assert.False(damperObjectId.IsNull);
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(damperObjectId, [])]));

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_SHOW_COMPONENT_IN_PROJECT_MANAGER", host.CreateEnvironment(), document);

        bool DamperSelected() => selected is ProductItem item && item.Id == damperProduct;
        // Uses the same 20 s bound while waiting for the command's work to reach the explorer.
        for (var i = 0; i < 400 && !DamperSelected(); i++)
        {
            host.ContextExecutor.RunPending();
            Thread.Sleep(50);
        }

        Assert.True(DamperSelected(), $"Selected: {selected}");
        Assert.True(host.DocManager.Close(document));
    }

    /// <summary>
    /// Skips deletion when the folder does not exist.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
