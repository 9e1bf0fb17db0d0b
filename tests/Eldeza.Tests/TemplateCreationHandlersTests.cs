/*
 * Each test starts an application on a fresh temporary data folder, opens a project and gets the
 * command client and repository from factories bound to that project. It then sends one template
 * command and reads the result back through a read connection. The explorer tests drive an
 * executor with a fixed dialog answer through Execute and poll with WaitForSingleProduct, because
 * the executor's task does not carry the command's result. The leader-template tests call the
 * client directly and bound each command with a 30-second WaitAsync. Dispose removes the data
 * folder after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's stamp and documentation register template creation, which the explorer's Templates node sends through Eldeza.ProjectExplorer's
/// executors, and its leader template conversion, which Eldeza.ProjectErrorsNotification's outdated leader templates notifier sends: read back from
/// the open project's model.
/// </summary>
public sealed class TemplateCreationHandlersTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder under the temp
    /// path and its own project data.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_explorer_s_new_stamp_template_entry_adds_a_stamp_template_product()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // The dialog always confirms "Main stamp", so the executor gets a name without showing
        // anything.
        await Execute(new AddNewStampTemplateCommandExecutor(client, new AnsweringDialog("Main stamp")));

        // The tuple is (name, has stamp family, has register family), so a stamp template must
        // carry only the stamp family.
        Assert.Equal(("Main stamp", true, false), await WaitForSingleProduct(new Factory<IConcurrentRepository>().Create(project)));
    }

    [Fact]
    public async Task The_explorer_s_new_register_template_entry_adds_a_register_template_product()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        await Execute(new AddNewDocumentationRegisterTemplateCommandExecutor(client, new AnsweringDialog("Drawings")));

        // A register template must carry only the documentation register family.
        Assert.Equal(("Drawings", false, true), await WaitForSingleProduct(new Factory<IConcurrentRepository>().Create(project)));
    }

    [Fact]
    public async Task Converting_a_leader_template_with_two_leaders_splits_it_into_two_templates_of_one_leader()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // WaitAsync turns a command bus that never answers into a TimeoutException after 30 s
        // instead of a hanging test.
        var created = await client.ExecuteCommandAsync(new CreateLeaderTemplateCommand("Tag", LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));
        // The output is the template's id, and its ModelId is what the read connection looks up.
        Assert.True(created.TryGetOutput(out var templateId));
        ViewId viewId;
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProduct(templateId.ModelId, out var template));
            // A new template has exactly one view. The deprecation test below shows that this view
            // already holds one leader, so the leader added here makes two in the same view.
            viewId = Assert.Single(template.ModelViewsRead).Id;
        }
        // Both leader points sit at the origin with zero length; only the count of leaders matters
        // to the conversion.
        var position = new Position2D(Meter.Zero, Meter.Zero);
        var added = await client.ExecuteCommandAsync(new AddLeaderCommand(viewId, new LeaderPositionParameters(position, position, Meter.Zero),
            ProductInstanceId.Empty, LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetOutput(out _));

        // The command takes no arguments and acts on the leader templates it finds in the project.
        var converted = await client.ExecuteCommandAsync(new ConvertLeaderTemplatesCommand()).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(converted.TryGetOutput(out _));
        using (var read = repository.ReadConnection())
        {
            // Leader templates are recognised by carrying an ILeaderTemplate family; other
            // products are ignored.
            var templates = read.GetProducts().Where(p => p.GetPredefinedFamilies<ILeaderTemplate>().Any()).ToArray();
            Assert.Equal(2, templates.Length);
            Assert.Contains(templates, p => p.Id == templateId);
            // Two leaders became two templates: the original id survives, and each template has a
            // single view with a single leader.
            Assert.All(templates, p => Assert.Single(Assert.Single(p.ModelViewsRead).GetPredefinedFamilies<ILeaderBase>()));
        }
    }

    [Fact]
    public async Task Converting_a_leader_template_with_leaders_in_two_views_leaves_each_template_one_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var created = await client.ExecuteCommandAsync(new CreateLeaderTemplateCommand("Tag", LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.TryGetOutput(out var templateId));
        // Adds a second view to the template, so its leaders can be spread over two views.
        var view = await client.ExecuteCommandAsync(new AddDwgViewToProductCommand(templateId.ModelId, new ProductDwgViewCreationData("View2", true)))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(view.TryGetOutput(out var secondView));
        var position = new Position2D(Meter.Zero, Meter.Zero);
        // The new leader goes into the second view, giving the template one leader in each of its
        // two views.
        var added = await client.ExecuteCommandAsync(new AddLeaderCommand(secondView.ViewId, new LeaderPositionParameters(position, position, Meter.Zero),
            ProductInstanceId.Empty, LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetOutput(out _));

        var converted = await client.ExecuteCommandAsync(new ConvertLeaderTemplatesCommand()).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(converted.TryGetOutput(out _));
        using var read = repository.ReadConnection();
        var templates = read.GetProducts().Where(p => p.GetPredefinedFamilies<ILeaderTemplate>().Any()).ToArray();
        Assert.Equal(2, templates.Length);
        Assert.All(templates, p => Assert.Single(Assert.Single(p.ModelViewsRead).GetPredefinedFamilies<ILeaderBase>()));
        // The original template keeps a view other than the second one; that view and its leader
        // end up in the new template.
        Assert.NotEqual(secondView.ViewId, Assert.Single(templates.Single(p => p.Id == templateId).ModelViewsRead).Id);
    }

    [Fact]
    public async Task Converting_a_leader_template_without_a_leader_deprecates_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var created = await client.ExecuteCommandAsync(new CreateLeaderTemplateCommand("Tag", LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.TryGetOutput(out var templateId));
        // The template's only leader is removed in a direct transaction rather than through the
        // bus, leaving a leader template with no leader.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(templateId, out var template));
            var view = Assert.Single(template.ModelViews);
            Assert.True(view.RemoveFamily(Assert.Single(view.GetPredefinedFamilies<ILeaderBase>()).Id));
        }, TransactionDescription.Default));

        var converted = await client.ExecuteCommandAsync(new ConvertLeaderTemplatesCommand()).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(converted.TryGetOutput(out _));
        using var read = repository.ReadConnection();
        // ObjectAccessStrategy.Any is passed so the product is looked up whatever its state, and
        // the test can then check that it is deprecated.
        Assert.True(read.TryGetProduct(templateId, out var product, ObjectAccessStrategy.Any));
        Assert.True(product.Deprecated);
    }

    /// <summary>
    /// The executors only send the command: the model is read until the command bus has applied it.
    /// </summary>
    private static async Task<(string Name, bool StampTemplate, bool RegisterTemplate)> WaitForSingleProduct(IConcurrentRepository repository)
    {
        // The loop polls every 50 ms for up to 30,000 ms, which is about 600 reads before giving
        // up.
        for (var waited = 0; waited < 30_000; waited += 50)
        {
            using (var read = repository.ReadConnection())
            {
                // The first product found stands for the created one. Assert.Single then fails if
                // the command created more than one.
                if (read.GetProducts().FirstOrDefault() is { } product)
                {
                    Assert.Single(read.GetProducts());
                    return (product.GetProductName(), product.GetPredefinedFamilies<IStampTemplate>().Any(),
                        product.GetPredefinedFamilies<IDocumentationRegisterTemplate>().Any());
                }
            }

            await Task.Delay(50);
        }

        // This is reached only when no product appeared within the whole 30 s.
        throw new TimeoutException("No product was created.");
    }

    /// <summary>
    /// The executor's own step for the Templates node (the base's step takes a WPF owner window, a type that cannot load
    /// here).
    /// </summary>
    private static Task Execute(object executor) =>
        (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Single(m => m.Name == "ExecuteAsync")
            .Invoke(executor, [new ProjectExplorerHierarchyTreeItem(BuiltInCategories.Template, new RepositoryItemComparer())])!;

    /// <summary>
    /// The product name dialog's answer: the name the user confirms.
    /// </summary>
    private sealed class AnsweringDialog(string name) : IProductNameInputDialog
    {
        /// <summary>
        /// Always confirms, returning the fixed name as if the user had typed it.
        /// </summary>
        public bool TryGetProductName(string windowTitle, out string productName)
        {
            productName = name;
            return true;
        }
    }

    /// <summary>
    /// Deletes the folder that the started application used for this test.
    /// </summary>
    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);
}
