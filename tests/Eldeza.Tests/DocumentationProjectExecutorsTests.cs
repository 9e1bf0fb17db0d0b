/*
 * Opens a project and drives the explorer's context menu executors directly. The first test makes
 * a documentation project with a code supplied by a dialog that always confirms, then polls the
 * model for its code and participant work types. The second test creates a documentation set and
 * adds a reference document through one executor. It waits for that document's view data to reach
 * the client repository, builds a tree item for it, and copies it with another executor until the
 * set holds two documents. The third test checks the set content rule over every documentation
 * subtype. Each menu command is looked up by id and must allow execution before its executor runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.Product.Gui;
using Eldeza.ModelsRepository.Views;
using Eldeza.ProjectExplorer.ClientLogic;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectDemo;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;
using ReactorStrings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// The explorer's documentation entries: a documentation project made by Eldeza.ProjectExplorer's "new documentation project" executor
/// (Eldeza.Editor.Basic.Reactors's handler fills it), a reference document added and copied by Eldeza.ProjectDemo's executors (Eldeza.Editor.Basic.Reactors's handlers), each read back
/// from the model; and Eldeza.ModelsRepository.BasicData's rule of which views a documentation set takes.
/// </summary>
public sealed class DocumentationProjectExecutorsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_documentation_project_made_by_the_explorer_s_executor_holds_the_code_given_and_its_participants_work_types()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // A category item for documentation sets is the tree item the new-project command is
        // checked against and run on.
        var sets = new ProjectExplorerHierarchyTreeItem(BuiltInCategories.DocumentationSets, new RepositoryItemComparer());

        // The code dialog's WPF window cannot open here: the executor is given the code it returns.
        Assert.True(Command(project, "AddNewDocumentationProjectCommand").CanExecute([sets]));
        // The dialog's first answer, P-1, becomes the project code.
        await Execute(new AddNewDocumentationProjectCommandExecutor(ProjectCommands.Client(project), new AnsweringDialog("P-1")), sets);

        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Each attempt opens its own read connection. The tuple is turned into a string so that
        // FirstOrDefault gives null while no documentation project exists.
        var made = await Poll.Value(() =>
        {
            using var read = repository.ReadConnection();
            return read.GetProducts().SelectMany(p => p.GetPredefinedFacades<IDocumentationProject>())
                .Select(p => (p.Code, p.Participant5WorkType, p.Participant6WorkType).ToString()).FirstOrDefault();
        });
        // Participants 5 and 6 must carry the standards control and chief project engineer work
        // types taken from the reactor resources.
        Assert.Equal(("P-1", ReactorStrings.StandardsControlWorkType, ReactorStrings.ChiefProjectEngineerWorkType).ToString(), made);
    }

    [Fact]
    public async Task A_reference_document_added_and_copied_by_the_explorer_s_executors_stands_twice_in_its_set()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId setId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The set is a named product that carries the documentation set family; the
            // add-reference command must accept it below.
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            setId = set.Id;
        }, TransactionDescription.AddingProduct));
        // The product item is placed under the documentation sets category, the way the explorer
        // shows a set.
        var setItem = new ProductItem("Set", setId, new Factory<IProductItemClickHandler>().Create(project),
            new(ConstantList.Create(BuiltInCategories.DocumentationSets)), new RepositoryItemComparer());

        var productData = new Factory<IConcurrentDataCacheWithCreation<IProductData>>().Create(project);
        Assert.True(Command(project, "AddReferenceDocumentContextMenuCommand").CanExecute([setItem]));
        await Execute(new AddReferenceDocumentContextMenuCommandExecutor(ProjectCommands.Client(project), productData,
            new AnsweringDialog("GOST 21.602", "Heating")), setItem);
        // The added view id is boxed as object so that FirstOrDefault gives null until a document
        // exists; it is cast back to ViewId below.
        var added = await Poll.Value(() => ReferenceDocuments(repository, setId).Cast<object>().FirstOrDefault());
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Waits until the client repository's product data lists a view with the new id that
        // already holds data, because the view item is built from that data.
        var viewData = await Poll.Value(() => client.GetProductsData().Products.SelectMany(p => p.TryGetData(out var data) ? data.Views : [])
            .FirstOrDefault(v => new ViewId(v.Id).Equals((ViewId)added)) is { } entry && entry.TryGetData(out var data) ? data : null);
        var documentItem = new ViewItem(viewData, (ViewId)added, BuiltInCategories.DocumentationSets,
            new Factory<IConcurrentViewIconProvider>().Create(project), new Factory<IConcurrentViewItemClickHandler>().Create(project));
        Assert.True(Command(project, "CopyReferenceDocumentContextMenuCommand").CanExecute([documentItem]));
        await Execute(new CopyReferenceDocumentContextMenuCommandExecutor(ProjectCommands.Client(project)), documentItem);

        // The copy adds another reference document view to the same set, so the count goes from
        // one to two.
        await Poll.Until(() => ReferenceDocuments(repository, setId).Count == 2);
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProduct(setId, out var set));
        // The original and its copy must carry the same designation and title.
        Assert.Equal([("GOST 21.602", "Heating"), ("GOST 21.602", "Heating")], set.ModelViewsRead
            .SelectMany(v => v.GetPredefinedFacades<IReferenceDocument>()).Select(d => (d.Designation, d.Title)));
    }

    /// <summary>
    /// Eldeza.ModelsRepository.BasicData's rule behind Eldeza.ProjectDemo's add executors and Eldeza.Editor.Basic.Reactors's add handlers: a set never mixes main set sheets and main set
    /// documents; reference, attached and generic views join any set.
    /// </summary>
    [Fact]
    public void A_set_takes_no_main_set_sheet_beside_main_set_documents_nor_the_reverse_and_any_other_view_always()
    {
        // sheets holds only main set sheets; documents holds main set documents and a reference
        // document.
        var sheets = new DocumentationSetContent(ConstantSet.Create(DocumentationSubtype.MainSetSheet));
        var documents = new DocumentationSetContent(ConstantSet.Create(DocumentationSubtype.MainSetDocument, DocumentationSubtype.ReferenceDocument));
        var all = Enum.GetValues<DocumentationSubtype>();

        // Every subtype except main set document may join the sheets set, and every subtype except
        // main set sheet may join the documents set. Checking over Enum.GetValues covers every
        // subtype, including any added later.
        Assert.Equal(all.Where(s => s != DocumentationSubtype.MainSetDocument), all.Where(sheets.CanAdd));
        Assert.Equal(all.Where(s => s != DocumentationSubtype.MainSetSheet), all.Where(documents.CanAdd));
    }

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);

    /// <summary>
    /// Ids of the set's views that carry a reference document family, or an empty list when the set
    /// cannot be read.
    /// </summary>
    private static List<ViewId> ReferenceDocuments(IConcurrentRepository repository, ProductId setId)
    {
        using var read = repository.ReadConnection();
        return read.TryGetProduct(setId, out var set)
            ? set.ModelViewsRead.Where(v => v.ContainsPredefinedFamilies<IReferenceDocument>()).Select(v => v.Id).ToList()
            : [];
    }

    /// <summary>
    /// The menu command <paramref name="id"/> as the program registers it for the explorer's tree.
    /// </summary>
    private static IContextMenuCommand<IProjectExplorerTreeItem> Command(IAsyncNestedLifetime project, string id) =>
        new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project).Single(c => c.Id == id);

    /// <summary>
    /// The executor's own step for one item (the base's step takes a WPF owner window, a type that cannot load here).
    /// </summary>
    private static Task Execute(object executor, IProjectExplorerTreeItem item) =>
        (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .First(m => m.Name == "ExecuteAsync" && m.GetParameters().Length == 1).Invoke(executor, [item])!;

    /// <summary>
    /// The dialogs' answer as the user confirms it.
    /// </summary>
    private sealed class AnsweringDialog(params string[] answers) : IValueInputDialog, ICodeAndTitleInputDialog
    {
        /// <summary>
        /// Returns the first answer for any value prompt and reports it as confirmed.
        /// </summary>
        public bool TryGetValue(string windowTitle, string fieldLabel, string watermark, out string value)
        {
            value = answers[0];
            return true;
        }

        /// <summary>
        /// The suggestions are ignored, and the first answer is returned as for a plain prompt.
        /// </summary>
        public bool TryGetValue(string windowTitle, string fieldLabel, string watermark, ConstantList<string> suggestions, out string value) =>
            TryGetValue(windowTitle, fieldLabel, watermark, out value);

        /// <summary>
        /// Returns the first answer as the code and the second as the title; this needs at least
        /// two answers, or indexing throws.
        /// </summary>
        public bool TryGetCodeAndTitle(string windowTitle, string codeLabel, string codeWatermark, string titleLabel, string titleWatermark,
            out string code, out string title)
        {
            (code, title) = (answers[0], answers[1]);
            return true;
        }
    }
}
