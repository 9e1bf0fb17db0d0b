/*
 * Runs the insert command end to end against a started application and checks what the
 * construction insertion rules leave in the repository. Each test starts the application on its
 * own temporary data folder, opens a project, and opens a view and a component through
 * CadProjectDemoInsertCommandTests.OpenViewAndComponent. Level products are then created or placed
 * in repository transactions. Insert pushes the command parameters, queues a point answer and
 * types the command on the host. The outcome is read back through a read connection of the
 * project's repository, and Dispose deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.Constructions;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.Notification;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ConstructionStrings = Eldeza.Constructions.Resources.Strings;
using InsertStrings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.ProductInsertion's construction rules of insertion on Eldeza.CadProjectDemo.Commands's insert command, typed on the host's command table in a view's drawing
/// opened as the program opens it (CadProjectDemoInsertCommandTests.OpenViewAndComponent, TypeOnHost): Eldeza.Constructions.ProductInsertion's validator is among the inserter's validators, its modifier among Eldeza.Editor.Basic.Reactors's
/// insert handler's modifiers.
/// </summary>
public sealed class ConstructionInsertionRulesTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own folder under the
    /// temp path, and Dispose removes it afterwards.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_level_inserted_by_the_insert_command_becomes_the_view_product_s_root_and_a_second_level_is_refused_with_the_rule_s_message()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Listening starts before any insert, so the warning raised by the second insert can still
        // be caught.
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The two levels are separate products numbered "1" and "2". Neither is in the view
        // product yet.
        var first = NewLevel(repository, "1");
        var second = NewLevel(repository, "2");

        // The first insert meets a product without a tree and becomes its root. The second then
        // meets a product that holds a tree.
        Insert(application, project, parameters, first);
        Insert(application, project, parameters, second);

        // Waits for the warning whose text is the insert handler's message wrapping the
        // construction rule's message; the level and the text must both match.
        await notifications.Next(n => (n.Level, n.Message) == (NotificationLevel.Warning,
            InsertStrings.CantInsertComponentInstance(ConstructionStrings.RootConstructionCannotBeAddedToProductWithTree)));
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProduct(parameters.ProductId, out var destination));
        // Exactly one nested instance, and it is the first level, so the refused second insert
        // added nothing.
        Assert.Equal(first, Assert.Single(destination.NestedInstances).Product.Id);
        // The modifier gave the view, whose product now holds a construction tree, the construction view families.
        Assert.True(read.TryGetProductView(parameters.ViewId, out var view));
        Assert.True(view.TryGetPredefinedFacade(out IViewCurrentConstruction? _));
    }

    [Fact]
    public async Task A_product_with_its_own_level_tree_inserted_by_the_insert_command_is_mapped_to_the_view_product_s_level()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var level = NewLevel(repository, "1");
        // The host's root instance id is kept, because the inserted component must end up mapped
        // to that instance.
        var hostLevel = AddRootLevel(repository, parameters.ProductId, level);
        // The component gets the same level product as its own root, so the host and the component
        // share a construction product.
        AddRootLevel(repository, component.ModelId, level);

        // Eldeza.Constructions.CommandHandlers's handler resolves the view product's one level as the place; Eldeza.Constructions.ProductInsertion's modifier maps the instance to it.
        Insert(application, project, parameters, component);

        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProduct(parameters.ProductId, out var destination));
        // The host also holds its root level instance, so the filter picks the one instance of the
        // component.
        var inserted = Assert.Single(destination.NestedInstances, i => i.Product.Id == component);
        // The mapping must point at the host's root instance, not at the component's own root.
        Assert.True(ConstructionMappings.TryGetConstructionFromMapping(inserted, out var mappedTo));
        Assert.Equal(hostLevel, mappedTo);
    }

    public void Dispose()
    {
        // The folder may not exist if the test failed before the application created it.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The parameters and the point answer are set up before the command is typed, so both are in
    /// place when the command runs on the host.
    /// </summary>
    private static void Insert(StartedApplication application, IAsyncNestedLifetime project,
        Eldeza.CadCommands.ProjectDocumentCommandParameters parameters, ProductId product)
    {
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddProductInstanceCadCommandParameters(product));
        application.Host.InputManager.Answer(new CadPoint3D(2000, 3000, 0));
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_ADD_PRODUCT_INSTANCE", parameters.Document);
    }

    private static ProductId NewLevel(IConcurrentRepository repository, string number)
    {
        // The id is assigned inside the transaction lambda. If the transaction fails, the
        // Assert.True below fails before the default value is returned.
        ProductId id = default;
        Assert.True(repository.TryExecuteTransaction(
            access => id = ConstructionProductFactory.Create(access, ConstructionKind.Level, "Level", number).Id,
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id;
    }

    /// <summary>
    /// Places the level as the host's root construction with the identity transform, outside the
    /// insert command, and returns the new root instance's id.
    /// </summary>
    private static ProductInstanceId AddRootLevel(IConcurrentRepository repository, ModelId host, ProductId level)
    {
        ProductInstanceId id = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(host, out var hostProduct));
            Assert.True(access.TryGetProduct(level.ModelId, out var levelProduct));
            // The rule's error text becomes the assertion message, so a refused placement shows
            // its reason.
            Assert.True(ConstructionInsertions.TryInsertAsRootConstruction(hostProduct, levelProduct, TransformationMatrix.Identity,
                out var root, out var error), error);
            id = root.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id;
    }
}
