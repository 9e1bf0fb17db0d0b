/*
 * Creates a product that has only a name, then asks the product data cache for its entry. It waits
 * up to 20 s until both the entry and its nested category hierarchy have data. The expected
 * hierarchy is the built-in components category alone. The class shares the pipeline tests'
 * collection, so it does not run alongside them.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.SpaceModel;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 199/206: a product with none of the optional families of Eldeza.Bim.Descriptions's categorization description still reaches the
/// category hierarchy controller, and its product data's hierarchy is the plain components one.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class ProductCategoryHierarchyCacheTests : IDisposable
{
    /// <summary>
    /// Random per instance; Dispose deletes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_bare_named_product_is_categorized_under_components()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        InstanceId product = default;
        // Named "Fan" with no further families; the id is kept untyped for the cache lookup.
        Assert.True(repository.TryExecuteTransaction(access => { product = access.NewNamedProduct("Fan", null).Id.AsUntyped(); },
            TransactionDescription.AddingProduct));

        var entry = new Factory<IConcurrentDataCacheWithCreation<IProductData>>().Create(project).GetOrAddDataCacheEntry(product);

        // Filled by the out argument inside the spin condition; it is read only after the spin has
        // succeeded.
        CategoryHierarchy? hierarchy = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out var data) && data.CategoryHierarchy.TryGetData(out hierarchy), TimeSpan.FromSeconds(20)));
        // Exactly one level: components.
        Assert.Equal(new[] { BuiltInCategories.Components.Name }, hierarchy!.Hierarchy.AsEnumerable().Select(c => c.Name));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
