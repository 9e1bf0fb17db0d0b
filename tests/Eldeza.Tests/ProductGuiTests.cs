/*
 * Two tests of the product structure tree. The first writes a room with a named family and a fan
 * instance, then asks the project's item store for the room's item. It polls until the item and
 * its two children show the expected names, removes the family, and polls until only the instance
 * child is left. The second test needs no application. It sets two sorting strategies on a
 * comparer, adds four children in mixed order and checks the order the item keeps.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Product.Gui;
using Eldeza.Product.Gui.Sorting;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.ModelsRepository.SpaceModel;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Product.Gui: the product structure tree items as a project lifetime's item store makes them from the model (through Eldeza.Bim.CacheControllers's
/// product, family and instance GUI descriptor controllers) and keeps them in step with it; the order its sorting
/// strategies give.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class ProductGuiTests : IDisposable
{
    /// <summary>
    /// Random per instance; Dispose deletes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_store_makes_a_products_tree_from_the_model_and_drops_a_family_the_product_no_longer_has()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId room = default;
        FamilyId square = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var roomProduct = access.NewNamedProduct("Room", null);
            var family = roomProduct.AddPredefinedFamily<ISpaceSquare>();
            family.EditableFacade().SetProperty(f => f.Name, "Floor plate");
            roomProduct.NewProductInstance(access.NewNamedProduct("Fan", null));
            (room, square) = (roomProduct.Id, family.Id);
        }, TransactionDescription.AddingProduct));
        var store = new Factory<IConcurrentProductItemStore>().Create(project);

        // The names fill in asynchronously, so the item is only polled after this.
        var item = store.GetOrCreate(room);

        // The items show the cache's names once Eldeza.Bim.CacheControllers's controllers have made them from the model.
        bool Shown(ProductStructureItem i, string name) => i.Name.Text.StartsWith(name, StringComparison.Ordinal);
        // The family child is the one whose id is not a product instance id; the instance child
        // shows the fan's name.
        await Poll.Until(() => Shown(item, "Room") && item.Items.Count() == 2 &&
            Shown(item.Items.Single(i => !i.Id.IsProductInstanceId()), "Floor plate") && Shown(item.Items.Single(i => i.Id.IsProductInstanceId()), "Fan"));
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(room, out var product));
            // The family is removed by the data object id of its untyped id.
            Assert.True(product.TryRemoveFamily(square.AsUntyped().DataObjectId));
        }, TransactionDescription.Default));
        // Waits until the tree drops the removed family.
        await Poll.Until(() => item.Items.Count() == 1);
        // The child left must be the fan's instance.
        Assert.True(Assert.Single(item.Items).Id.IsProductInstanceId());
    }

    [Fact]
    public void Strategies_sort_by_priority_and_a_descending_one_reverses_its_order()
    {
        var comparer = new ProductStructureItemComparer();
        // The lambda ignores its argument. Name sorting has priority 1 and is descending; folder
        // sorting has priority 0 and is ascending.
        comparer.UpdateStrategies(_ => [new ProductStructureItemByNameComparer { Priority = 1, Ascending = false }, new ProductStructureItemByFolderComparer { Priority = 0, Ascending = true }]);
        var product = new ProductId(Id());
        var item = new ProductStructureItem("P", product, comparer);

        // Children are added in mixed order, so any order in Items comes from the comparer.
        foreach (var child in new[] { new ProductStructureItem("Wall 2", new FamilyId(Id()), comparer), ProductStructureItem.CreateProductInstanceFolder(product, comparer),
                     new ProductStructureItem("Wall 10", new FamilyId(Id()), comparer), ProductStructureItem.CreateViewFolder(product, comparer) })
        {
            item.AddItem(child);
        }

        // The expected order puts folders first, then names descending: "Views" before "Component
        // instances", and "Wall 10" before "Wall 2", so 10 is taken as larger than 2.
        Assert.Equal(new[] { "Views", "Component instances", "Wall 10", "Wall 2" }, item.Items.Select(i => i.Name.Text));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Each call makes fresh random model and object ids.
    /// </summary>
    private static InstanceId Id() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
}
