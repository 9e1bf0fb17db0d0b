/*
 * Tests that products, product instances, predefined families and configurations created through a
 * connection's data access behave as expected on a project's data provider, including after the
 * project is closed and opened again. The constructor gives each test a started application and an
 * existing, uniquely named temporary data folder. A test calls Open to get the provider in a
 * lifetime wrapper, then Connect to open a connection on it, then DataAccess to build the object
 * access from both, and must call them in that order. Dispose disposes the application and then
 * deletes the folder if it is still there.
 */
using System;
using System.IO;
using System.Linq;
using Eldeza.CollaborationClient.Implementation;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.Products;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.Objects.Implementation's products, instances and configurations as Eldeza.ModelsRepository.Implementation's connection data access builds them from the data types the
/// application's schema registers, on the project's data provider (Eldeza.ModelsRepository.CollaborationDataProvider).
/// </summary>
public sealed class ModelsRepositoryObjectsTests : IDisposable
{
    /// <summary>
    /// Every write connection in this class is opened with this transaction info, including the
    /// tests that also remove instances, add families or create a configuration.
    /// </summary>
    private static readonly TransactionInfo AddingProduct = new(TransactionDescription.AddingProduct, TransactionMode.Default);

    /// <summary>
    /// A Guid without hyphens keeps the folder unique, so each test works on a project of its own.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StartedApplication _application;

    public ModelsRepositoryObjectsTests()
    {
        _application = new StartedApplication(_dataFolder);
        // Open passes this folder as the project location, so it has to exist before any test
        // runs.
        Directory.CreateDirectory(_dataFolder);
    }

    [Fact]
    public void A_products_instance_of_another_product_is_read_back_after_the_project_is_opened_again()
    {
        // The first block creates a new project and disposes its provider when the block ends, so
        // the reopened provider below can only read what was stored in the folder.
        ModelId host, nested;
        using (var provider = Open(openExisting: false))
        {
            using var connection = Connect(provider.Value, ConnectionSpecifier.CreateWriteConnectionSpecifier(AddingProduct));
            var access = DataAccess(connection, provider.Value);
            var hostProduct = access.NewRootObject<IProduct>();
            var nestedProduct = access.NewRootObject<IProduct>();
            // The two ids are copied out of the block because the product objects belong to a
            // connection that is disposed when the block ends.
            hostProduct.NewProductInstance(nestedProduct);
            (host, nested) = (hostProduct.ProductId, nestedProduct.ProductId);
        }

        // Same folder and project name as before, but with openExisting set to true, so the stored
        // project is loaded rather than created.
        using var reopened = Open(openExisting: true);
        using var readConnection = Connect(reopened.Value, ConnectionSpecifier.CreateReadConnectionSpecifier());
        var product = DataAccess(readConnection, reopened.Value).GetRootObject<IReadOnlyProduct>(host);

        // Exactly one nested instance is expected, and it must point at the nested product's id.
        var instance = Assert.Single(product.NestedInstances);
        Assert.Equal(nested, instance.Product.ProductId);
        Assert.True(product.ContainsProductInstance(instance));
    }

    [Fact]
    public void A_product_removes_only_its_own_instances_and_a_configuration_is_a_root_object_of_its_own()
    {
        using var provider = Open(openExisting: false);
        using var connection = Connect(provider.Value, ConnectionSpecifier.CreateWriteConnectionSpecifier(AddingProduct));
        var access = DataAccess(connection, provider.Value);
        var first = access.NewRootObject<IProduct>();
        var second = access.NewRootObject<IProduct>();
        var instance = first.NewProductInstance(second);

        // The instance belongs to first, and second is only the product it refers to, so removing
        // it through second returns false and leaves it in place.
        Assert.False(second.RemoveProductInstance(instance));
        Assert.True(first.RemoveProductInstance(instance));
        Assert.Empty(first.NestedInstances);

        var configuration = access.NewRootObject<IConfiguration>();
        var model = configuration.Id.DataObjectId.ModelId;
        // The configuration is looked up again by the model id taken from its own id, which shows
        // it is stored as a root object.
        Assert.Equal(configuration.Id, access.GetRootObject<IReadOnlyConfiguration>(model).Id);
        // Two products remain: removing the instance did not remove second, and the configuration
        // is not returned as a product.
        Assert.Equal(2, access.GetRootObjects<IReadOnlyProduct>().Count());
    }

    [Fact]
    public void A_single_family_is_attached_to_a_product_once_and_found_through_its_base_facade()
    {
        using var provider = Open(openExisting: false);
        using var connection = Connect(provider.Value, ConnectionSpecifier.CreateWriteConnectionSpecifier(AddingProduct));
        var product = DataAccess(connection, provider.Value).NewRootObject<IProduct>();

        // No family is attached yet, so the IDrawable query is false.
        Assert.False(product.ContainsPredefinedFamilies<IDrawable>());
        Assert.True(product.TryAddPredefinedFamily<IBuilding>(out _));
        // Adding the same family a second time is refused.
        Assert.False(product.TryAddPredefinedFamily<IBuilding>(out _));
        // After IBuilding has been added, a query for IDrawable finds it.
        Assert.True(product.ContainsPredefinedFamilies<IDrawable>());
    }

    public void Dispose()
    {
        _application.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The last constructor argument is a callback that does nothing.
    /// </summary>
    private RepositoryConnection Connect(IRepositoryDataProvider provider, ConnectionSpecifier specifier) =>
        new(_application.Lifetime, provider, specifier, _ => { });

    /// <summary>
    /// Each call resolves a new access provider from the application lifetime and builds the
    /// queries for the given connection and provider.
    /// </summary>
    private IRepositoryConnectionDataAccess DataAccess(RepositoryConnection connection, IRepositoryDataProvider provider) =>
        new Factory<IConcurrentConnectionDataAccessProvider>().Create(_application.Lifetime).NewConnectionQueries(connection, provider);

    /// <summary>
    /// The project's data provider as Eldeza.ModelsRepository.Implementation's data provider creator has the data-provider lifetime build it, on the
    /// application's data schema.
    /// </summary>
    private IIsolatedLifetimeWrapper<IRepositoryDataProvider> Open(bool openExisting)
    {
        // Both calls to Open use "Project1" in the same folder, so a reopen finds the project
        // created earlier.
        var configuration = new ProjectConfiguration(openExisting, _dataFolder, "Project1");
        var lifetime = _application.Lifetime;
        // Each dependency is resolved from the application lifetime; the configuration and its
        // ProjectLocation are passed as separate arguments.
        return new Factory<IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider>>().Create(lifetime).Create(
            new Factory<IConcurrentBinaryDataStreamFactory>().Create(lifetime),
            new Factory<IConcurrentRepositoryDataSchema>().Create(lifetime),
            new Factory<IConcurrentTypeDefinitionSchema>().Create(lifetime),
            new Factory<IConcurrentHttpClientProvider>().Create(lifetime),
            new Factory<IConcurrentGuidCreator>().Create(lifetime),
            configuration,
            configuration.ProjectLocation);
    }
}
