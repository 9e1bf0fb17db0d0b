/*
 * Creates a product with two families in a freshly opened project and drives the explorer's
 * show-settings command for it. The command entry is first checked against three categories. Its
 * executor then runs through reflection with ViewModelsOpener, which builds and keeps the settings
 * and properties view models instead of showing a window. The view models' families and properties
 * are polled until they match what the repository reads. Then the first property of a group is
 * moved down, and the repository's stored property order is polled until it matches the expected
 * list. Each comparison first turns both sides into sorted or positioned lists.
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
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProductSelectionSet;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectExplorer's product settings: the explorer's entry for a component, the settings view models the window shows, the
/// product's families and properties read from the model, and a moved property's order written back to the model.
/// </summary>
public sealed class ProductSettingsTests : IDisposable
{
    /// <summary>
    /// A folder unique to each test instance (the Guid's "N" form has no hyphens), so runs do not
    /// share data; Dispose deletes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_settings_of_a_component_show_its_families_and_properties_and_a_moved_property_is_ordered_in_the_model()
    {
        // Declared before the project, so the project is disposed first and the application last.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Assigned inside the transaction's lambda and read only after the transaction has
        // returned true.
        ProductId product = default;
        FamilyId specification = default, point = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var created = access.NewProduct();
            product = created.Id;
            specification = created.GetOrAddFamily<ISpecificationProject>().Id;
            // These are the two families whose properties the settings should show, which is
            // checked below as a distinct owner count of 2.
            point = created.AddFamilyOrThrow<ISpaceConnectionPoint>().Id;
        }, TransactionDescription.AddingProduct));
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        // Builds a fresh tree item for the product in the given category, so each CanExecute call
        // and the executed item carry only that one category.
        ProductItem Item(CategoryName category) => new("Fan", product, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer());

        // Single fails the test unless exactly one registered command has this Id.
        var entry = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project)
            .Single(c => c.Id == "ShowProductSettingsContextMenuCommand");
        // Components and leader templates are accepted and constructions are not, so the three
        // CanExecute results in order are true, true, false.
        Assert.Equal([true, true, false], new[] { BuiltInCategories.Components, BuiltInCategories.LeaderTemplates, BuiltInCategories.Constructions }
            .Select(category => entry.CanExecute([Item(category)])));

        // The registered opener shows a WPF window, which cannot load here: the executor is given an opener that builds
        // the window's view models with the registered opener's factories.
        var opener = new ViewModelsOpener(project, new Factory<IProductSettingsWindowOpener>().Create(project));
        // Runs the executor's own step directly, which hands the product to the opener; the
        // construction classifier comes from the project's container.
        await Execute(new ShowProductSettingsContextMenuCommandExecutor(opener, new Factory<IConcurrentConstructionFamilyClassifier>().Create(project)), Item(BuiltInCategories.Components));
        // Settings is set at the end of OpenAsync, so this null-forgiving read relies on the
        // awaited step having called the opener.
        var settings = opener.Settings!;
        var properties = settings.ProductPropertiesViewModel;

        Assert.Equal(product, opener.ProductId);
        // A component item makes the executor give the opener the components' accessibility
        // provider.
        Assert.IsType<ComponentsFamilyDataAccessibilityProvider>(opener.AccessibilityProvider);
        var families = Families(repository, product);
        // The view models fill in after opening, so this waits until properties from both families
        // are shown and the tree's family names equal the repository's.
        await Poll.Whether(() => Shown(properties).Select(p => p.OwnerFamilyId).Distinct().Count() == 2 && ComponentFamilies(settings).SequenceEqual(families));
        Assert.Equal(families, ComponentFamilies(settings));
        // OrderBy on id == point sorts false before true, which puts the specification family
        // first whatever order Distinct found the ids in.
        Assert.Equal([specification, point], Shown(properties).Select(p => p.OwnerFamilyId).Distinct().OrderBy(id => id == point));
        // Every shown property must be one that the repository lists for its owner family.
        Assert.All(Shown(properties), p => Assert.Contains(p.PropertyData.PropertyId, Fields(repository, p.OwnerFamilyId)));

        // First fails when no group has two items; the move below needs a second item to pass.
        var group = properties.RepresentedPropertiesGroups.First(g => g.Items.Count > 1);
        var moved = group.Items[0];
        var expected = Shown(properties).ToList();
        expected.Remove(moved);
        // This is the expected order after the group's first item moves down one place. With shown
        // items A, B, C and group A, B, removing A leaves B, C; B is at 0, so A goes in at 1,
        // giving B, A, C.
        expected.Insert(expected.IndexOf(group.Items[1]) + 1, moved);
        properties.SelectedItem = moved;
        // The group's first item has nothing above it, so moving it up is refused.
        Assert.False(properties.MoveUpCommand.CanExecute(null));
        properties.MoveDownCommand.Execute(null);

        // Each expected item's position becomes the order value the model should hold for it,
        // counted from 0 across both families.
        var written = expected.Select((p, position) => (p.OwnerFamilyId, p.PropertyData.PropertyId, position)).ToList();
        // The new order reaches the model after the command has run, so this polls before the
        // final check.
        await Poll.Whether(() => Order(repository, specification, point).SequenceEqual(written));
        Assert.Equal(written, Order(repository, specification, point));
    }

    /// <summary>
    /// Flattens the groups' items in their shown order; the Remove and Insert above work on this
    /// list.
    /// </summary>
    private static List<PropertyTreeItem> Shown(IConcurrentProductPropertiesViewModel properties) =>
        properties.RepresentedPropertiesGroups.SelectMany(group => group.Items).ToList();

    /// <summary>
    /// Collects the family names under top-level categories and under root categories' child
    /// categories, sorted ordinally so they compare element by element with Families.
    /// </summary>
    private static string[] ComponentFamilies(IConcurrentProductSettingsViewModel settings) =>
        settings.ComponentFamilyHierarchies.OfType<FamilyCategoryTreeItem>()
            .Concat(settings.ComponentFamilyHierarchies.OfType<FamilyRootCategoryTreeItem>().SelectMany(root => root.Items).OfType<FamilyCategoryTreeItem>())
            .SelectMany(category => category.Items).Select(family => family.Name.Text).OrderBy(name => name, StringComparer.Ordinal).ToArray();

    /// <summary>
    /// Gives the product's family names as the repository holds them, sorted the same ordinal way
    /// as ComponentFamilies.
    /// </summary>
    private static string[] Families(IConcurrentRepository repository, ProductId product)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(product, out var readProduct));
        return readProduct.Families.Select(family => family.FamilyDescription.Name).OrderBy(name => name, StringComparer.Ordinal).ToArray();
    }

    /// <summary>
    /// Gives the property ids the repository lists for one family; the test fails if the family
    /// cannot be read.
    /// </summary>
    private static List<DataValueFieldId> Fields(IConcurrentRepository repository, FamilyId id)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetFamily(id, out var family));
        return family.GetProperties().Select(property => property.PropertyDescription.PropertyId).ToList();
    }

    /// <summary>
    /// Gathers every stored (family, property, order value) triple of the given families into one
    /// list sorted by order value. A family that cannot be read adds nothing, so it shows up as a
    /// mismatch.
    /// </summary>
    private static List<(FamilyId, DataValueFieldId, int)> Order(IConcurrentRepository repository, params FamilyId[] ids)
    {
        using var read = repository.ReadConnection(false);
        return ids.SelectMany(id => read.TryGetFamily(id, out var family)
                ? family.PropertiesOrder.Select(pair => (id, pair.Key, pair.Value))
                : [])
            .OrderBy(order => order.Value).ToList();
    }

    /// <summary>
    /// The executor's own step for one item (the base's step takes a WPF owner window, a type that cannot load here).
    /// </summary>
    private static Task Execute(object executor, ProductItem item) =>
        (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Single(m => m.Name == "ExecuteAsync").Invoke(executor, [item])!;

    /// <summary>
    /// Builds the product settings window's view models as the registered opener does, with its factories, in place of
    /// showing the window.
    /// </summary>
    private sealed class ViewModelsOpener(ILifetime project, IProductSettingsWindowOpener registered) : IProductSettingsWindowOpener
    {
        /// <summary>
        /// Set by OpenAsync, and null until the executor has called it.
        /// </summary>
        public IConcurrentProductSettingsViewModel? Settings { get; private set; }

        public ProductId ProductId { get; private set; }

        public IFamilyDataAccessibilityProvider? AccessibilityProvider { get; private set; }

        /// <summary>
        /// The selected-objects client is pointed at the product before the properties view model
        /// is built on it. The settings view model is built last, from that properties view model.
        /// </summary>
        public async Task OpenAsync(ProductId productId, IFamilyDataAccessibilityProvider familyDataAccessibilityProvider, string windowTitle, string configurationHeader)
        {
            (ProductId, AccessibilityProvider) = (productId, familyDataAccessibilityProvider);
            var selectedObjectsClient = Field<IFactory<IConcurrentSelectedObjectsClient>>("_selectedObjectsClientFactory").Create(project);
            await selectedObjectsClient.SetObjectToMonitorAsync(productId.AsUntyped());
            var productProperties = Field<IFactory<ProductId, IConcurrentSelectedObjectsClient, IConcurrentProductPropertiesViewModel>>("_productPropertiesViewModelFactory")
                .Create(project, productId, selectedObjectsClient);
            Settings = Field<IFactory<ProductId, IConcurrentProductPropertiesViewModel, IFamilyDataAccessibilityProvider, IConcurrentProductSettingsViewModel>>("_productSettingsViewModelFactory")
                .Create(project, productId, productProperties, familyDataAccessibilityProvider);
        }

        /// <summary>
        /// Reads a private instance field of the registered opener, first looking through its
        /// wrapper when the wrapper's inner field is present.
        /// </summary>
        private T Field<T>(string name)
        {
            var opener = registered;
            // The registered opener comes wrapped in its call logger proxy.
            if (opener.GetType().GetField("__item0", BindingFlags.NonPublic | BindingFlags.Instance) is { } inner)
            {
                opener = (IProductSettingsWindowOpener)inner.GetValue(opener)!;
            }

            // A missing field or a null value makes this throw, which fails the test.
            return (T)opener.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(opener)!;
        }
    }

    /// <summary>
    /// Removes this instance's data folder after the test.
    /// </summary>
    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);
}
