using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.Product.Gui.Sorting;
using Eldeza.Product.Gui.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using static Eldeza.Tests.TableViewProfileDataBuildingTests;

namespace Eldeza.Tests;

/// <summary>
/// 073: the product structure tree items as a project lifetime's item store makes them from the data cache and keeps them
/// in step with it; the order its sorting strategies give.
/// </summary>
public sealed class ProductGuiTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_store_makes_a_products_tree_and_drops_a_family_the_cache_no_longer_holds()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var family = Entry<IFamilyGuiDescriptor>(Facade.Of<IFamilyGuiDescriptor>(("Name", "Family")));
        var instance = Entry<IProductInstanceGuiDescriptor>(Facade.Of<IProductInstanceGuiDescriptor>(("Name", "Model"),
            ("Kind", ProductInstanceKind.IfcModelAggregatingProduct), ("InnerFamilies", ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>>.Empty),
            ("InnerProductInstances", ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>>.Empty)));
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var product = new Factory<IConcurrentDataCacheInternal<IProductGuiDescriptor>>().Create(project).PushData(Id(), Product(ConstantList.Create(family), instance));
        var store = new Factory<IConcurrentProductItemStore>().Create(project);

        var item = store.GetOrCreate(new ProductId(product.Id));

        Assert.Equal(new[] { "Family", "Model" }, item.Items.Select(i => i.Name.Text).Order());
        Assert.True(item.Items.Single(i => i.Id.IsProductInstanceId()).IsInstanceOfIfcModelAggregatingProduct);
        ProductItemStoreChangedEventArgs? changed = null;
        store.ItemStoreChanged += (_, e) => changed = e;
        ((Facade)(object)product.GetData()).Values["Families"] = ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>>.Empty;
        await ((IConcurrentEventSubscriber<IDataCacheEntry<IProductGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy,
            IUIThreadRaiseExecutorStrategy>)store).OnRaise(EventPack.Create(new EventMessage<TopLevelDataCacheChangedEventArgs>(new(product.Id))));
        Assert.Equal("Model", Assert.Single(item.Items).Name.Text);
        Assert.Same(item, Assert.Single(changed!.ChangedItems));
    }

    [Fact]
    public void Strategies_sort_by_priority_and_a_descending_one_reverses_its_order()
    {
        var comparer = new ProductStructureItemComparer();
        comparer.UpdateStrategies(_ => [new ProductStructureItemByNameComparer { Priority = 1, Ascending = false }, new ProductStructureItemByFolderComparer { Priority = 0, Ascending = true }]);
        var product = new ProductId(Id());
        var item = new ProductStructureItem("P", product, comparer);

        foreach (var child in new[] { new ProductStructureItem("Wall 2", new FamilyId(Id()), comparer), ProductStructureItem.CreateProductInstanceFolder(product, comparer),
                     new ProductStructureItem("Wall 10", new FamilyId(Id()), comparer), ProductStructureItem.CreateViewFolder(product, comparer) })
        {
            item.AddItem(child);
        }

        Assert.Equal(new[] { "Views", "Component instances", "Wall 10", "Wall 2" }, item.Items.Select(i => i.Name.Text));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static IProductGuiDescriptor Product(ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>> families, IDataCacheEntry<IProductInstanceGuiDescriptor> instance) =>
        Facade.Of<IProductGuiDescriptor>(("Name", "Product"), ("Families", families), ("TopProductInstances", ConstantList.Create(instance)),
            ("InnerCacheEntries", Array.Empty<IDataCacheEntry<object>>()));

    private static IDataCacheEntry<T> Entry<T>(T data) where T : class =>
        Facade.Of<IDataCacheEntry<T>>(("Id", Id()), ("GetData", data));

    private static InstanceId Id() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
}
