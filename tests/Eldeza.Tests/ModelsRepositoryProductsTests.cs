/*
 * Tests product deprecation and the postorder traversal of products on an external write-access
 * repository. Each test starts an application on its own temporary folder and creates a project
 * lifetime in which a new ProjectConfiguration and its project location are registered. It then
 * resolves the component under test from that lifetime and creates the repository in a
 * "repository" subfolder. All repository work runs inside TryExecuteTransaction callbacks, and
 * using declarations dispose the application, the project and the repository when the test ends.
 * Dispose only removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.Implementation's product deprecator, as Eldeza.Collaboration.Merge.Resolvers's deprecate-product resolution calls it, and its product traverser,
/// on a repository of Eldeza.ModelsRepository.Implementation's external repository creator.
/// </summary>
public sealed class ModelsRepositoryProductsTests : IDisposable
{
    /// <summary>
    /// Each test gets a new instance of this class, so each test has its own folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_deprecated_product_is_found_only_among_deprecated_products()
    {
        using var application = new StartedApplication(_dataFolder);
        var configuration = new ProjectConfiguration(false, Path.Combine(_dataFolder, "project"), "Project1");
        // The configuration and its location are registered in the project lifetime so that
        // components resolved from it can obtain them.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var deprecator = new Factory<IConcurrentProductDeprecator>().Create(project);
        using var repository = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(project)
            .Create(project, Path.Combine(_dataFolder, "repository"));
        var write = new TransactionInfo(TransactionDescription.ProductDeprecating, TransactionMode.Default);
        // The id is captured in the first transaction and checked in the second one.
        ProductId id = default;
        repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            id = product.Id;
            // The product is new and has no instances, so no other product blocks its deprecation.
            Assert.True(deprecator.GetBlockingProducts(product.AsReadOnly(), access.ReadAccess).IsEmpty);
            deprecator.DeprecateWithInstances(product, access);
        }, write);

        repository.TryExecuteTransaction(access =>
        {
            // Once deprecated, the product is not returned under the Available strategy but is
            // still found under the Deprecated strategy.
            Assert.False(access.TryGetProduct(id, out _, ObjectAccessStrategy.Available));
            Assert.True(access.TryGetProduct(id, out _, ObjectAccessStrategy.Deprecated));
        }, write);
    }

    [Fact]
    public async Task A_product_that_nests_an_instance_of_itself_is_built_without_it_and_the_instance_is_reported_as_a_cycle()
    {
        using var application = new StartedApplication(_dataFolder);
        var configuration = new ProjectConfiguration(false, Path.Combine(_dataFolder, "project"), "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var traverser = new Factory<IProductTraverser>().Create(project);
        using var repository = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(project)
            .Create(project, Path.Combine(_dataFolder, "repository"));
        repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // The product nests an instance of itself, which gives a cycle of length one.
            var itself = product.NewProductInstance(product);
            var cycles = new List<IReadOnlyProductInstanceComposition>();

            // Each node counts itself and the nodes built below it.
            var result = traverser.PostorderTraversal<int>(
                product.AsReadOnly(),
                (_, builder) => builder.VisitNestedNodes(),
                (_, nestedData) => 1 + nestedData.Sum(),
                (_, cyclic) => cycles.Add(cyclic));

            // The root counts itself once. The self-instance is passed to the cycle callback
            // rather than built as a nested node, so nestedData is empty and the result is 1 + 0 =
            // 1.
            Assert.True(result.TryGetData(out var count));
            Assert.Equal(1, count);
            // cycles holds compositions, so the single entry is cast to an instance to compare ids
            // with the self-instance.
            Assert.Equal(itself.Id, ((IReadOnlyProductInstance)Assert.Single(cycles)).Id);
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
