/*
 * Checks two services that read the construction data of an open project. The first test creates a
 * building and a level. Once the products provider has caught up, it must list only the level when
 * the building is excluded, and recognise the building but not an unknown model id. The second
 * test gives three named products the same building section as root, then adds an instance of the
 * section to Site and an instance of Duct to Floor. It reads the notification log until both Floor
 * and Site have an ongoing error, and expects no message for Duct.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.ClientLogic in an open project: the construction products provider lists the construction products of the model (as Eldeza.Constructions.CacheControllers's
/// controller caches them) but the excluded one; its mapping problems notifier shows the products' mapping problems from
/// the mappings Eldeza.Constructions.CacheControllers's controllers build of the model.
/// </summary>
public sealed class ConstructionsClientLogicTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_construction_products_of_the_project_are_listed_but_the_excluded_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var provider = new Factory<IConcurrentConstructionProductsProvider>().Create(project);
        var house = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "House", "1")));
        var storey = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Storey", "1")));

        // The provider is filled asynchronously, so the test polls for up to 20 seconds before
        // asserting on a single entry.
        Assert.True(SpinWait.SpinUntil(() => provider.GetConstructionProductsExcept(house).Any(), TimeSpan.FromSeconds(20)));
        var listed = Assert.Single(provider.GetConstructionProductsExcept(house));
        Assert.Equal((storey, ConstructionKind.Level), (listed.Id, listed.Kind));
        // A fresh GUID cannot name a product of this project, so only the building is recognised.
        Assert.Equal([true, false], new[] { house, new ModelId(Guid.NewGuid()) }.Select(provider.IsConstructionProduct));
    }

    [Fact]
    public async Task A_product_with_several_roots_and_one_with_an_unmapped_object_are_shown_as_errors_the_second_with_a_fix()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var section = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section", "1")));
        // Three components made the way the program makes them; each gets the section as its root
        // below.
        ModelId site = NewModelProduct(project, "Site"), floor = NewModelProduct(project, "Floor"), duct = NewModelProduct(project, "Duct");
        foreach (var product in new[] { site, floor, duct })
        {
            // Each product receives its own root instance of the same section.
            Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(product, section, TransformationMatrix.Identity)));
        }

        // Site gets a further instance of the section next to its root, the several-roots case.
        NewInstanceOf(project, site, section);
        // Floor gets an instance of Duct, which is not a construction, the unmapped-object case.
        NewInstanceOf(project, floor, duct);
        var log = new Factory<IConcurrentNotificationLog>().Create(project);
        // Matches a message by the product name in curly double quotes at its start;
        // SingleOrDefault returns null when none matches and throws if two do.
        OngoingNotificationMessage? Shown(string name) => log.OngoingMessages.SingleOrDefault(message => message.Message.StartsWith($"\u201c{name}\u201d"));
        // Waits for both messages, since the log only fills once the mappings have been rebuilt.
        Assert.True(SpinWait.SpinUntil(() => Shown("Floor") is not null && Shown("Site") is not null, TimeSpan.FromSeconds(20)));

        // Floor's error carries a resolve action with the asserted title, while Site's error has
        // none.
        Assert.Equal((NotificationLevel.Error, "Fix"), (Shown("Floor")!.NotificationLevel, Shown("Floor")!.ResolveAction!.Title));
        Assert.Equal((NotificationLevel.Error, null), (Shown("Site")!.NotificationLevel, Shown("Site")!.ResolveAction));
        // Duct only holds its root, so no message names it.
        Assert.Null(Shown("Duct"));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A component as the program creates one: named, with a space graphic model.
    /// </summary>
    private static ModelId NewModelProduct(IAsyncNestedLifetime project, string name)
    {
        ProductId id = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct(name, null);
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            id = product.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        // Returns the model id, which the commands and the helper below take.
        return id.ModelId;
    }

    /// <summary>
    /// Adds an instance of component to host in one transaction; both products must already exist,
    /// or the inner asserts fail.
    /// </summary>
    private static void NewInstanceOf(IAsyncNestedLifetime project, ModelId host, ModelId component) =>
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(host, out var hostProduct));
            Assert.True(access.TryGetProduct(component, out var componentProduct));
            hostProduct.NewProductInstance(componentProduct);
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
}
