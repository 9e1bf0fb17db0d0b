/*
 * A project lifetime is created by hand from a ProjectConfiguration instead of by opening a
 * project. Two external repositories are then made under the temporary folder, and a product is
 * cloned between them inside nested transactions. The source transaction stays open while the
 * destination transaction runs, so one pass of the cloner reads the source and writes the
 * destination. The other two tests need no application: they check the default cloning parameters
 * and the decomposition of values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// A product cloned by Eldeza.ModelsRepository.Cloning.Implementation's cloner from one repository into another, both made by Eldeza.ModelsRepository.Implementation's external repository creator;
/// and the reimport strategy a cloning pass reads from its parameters (Eldeza.ModelsRepository.Cloning).
/// </summary>
public sealed class ModelsRepositoryCloningTests : IDisposable
{
    /// <summary>
    /// Default description and mode, used for every transaction in this file.
    /// </summary>
    private static readonly TransactionInfo Write = new(TransactionDescription.Default, TransactionMode.Default);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_cloned_into_another_repository_is_read_back_there_with_its_family()
    {
        using var application = new StartedApplication(_dataFolder);
        // false asks for a new project named Project1 under the data folder, as openExisting does
        // in the repository tests' Open helper.
        var configuration = new ProjectConfiguration(false, Path.Combine(_dataFolder, "project"), "Project1");
        // The configuration and its location are registered as instances in the new lifetime, so
        // the project's services can depend on them.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var creator = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(project);
        var cloner = new Factory<ICloner>().Create(project);
        using var source = creator.Create(project, Path.Combine(_dataFolder, "source"));
        using var destination = creator.Create(project, Path.Combine(_dataFolder, "destination"));
        ProductId sourceId = default;
        Assert.True(source.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // The product gets a name family, and the clone is later checked for it.
            product.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Supply fan");
            sourceId = product.Id;
        }, Write));

        ProductId cloneId = default;
        source.TryExecuteTransaction(sourceAccess => destination.TryExecuteTransaction(access =>
        {
            // Returns a map from source object ids to their clones, made in the destination
            // through its cloning access.
            var map = cloner.RestoreOrCloneModel(access.GetCloningRepositoryAccess(), sourceAccess.ReadAccess.GetProduct(sourceId.ModelId), true, new CloningParameters());
            // Looking up the source product's object id yields the cloned product.
            Assert.True(map.TryGetClone(sourceId.RepositoryObjectId, out IProduct? clone));
            cloneId = clone.Id;
        }, Write), Write);

        var named = false;
        // The clone is read back in a new destination transaction.
        destination.TryExecuteTransaction(access => named = access.ReadAccess.GetProduct(cloneId.ModelId).ContainsPredefinedFamilies<IProductName>(), Write);
        // The clone gets an id of its own.
        Assert.NotEqual(sourceId, cloneId);
        Assert.True(named);
    }

    [Fact]
    public void Parameters_without_a_map_give_the_empty_map_which_chooses_no_strategy()
    {
        var map = new CloningParameters().GetReimportStrategyMap();

        // Assert.Same: parameters without a map share the single Empty instance.
        Assert.Same(ReimportStrategyMap.Empty, map);
        // The empty map holds no strategy, so asking for one throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => map.GetStrategyOrThrow(InstanceId.Empty));
    }

    [Fact]
    public void A_constant_is_taken_apart_into_the_keys_and_values_the_reference_providers_see()
    {
        var value = new List<object> { "a", new Dictionary<string, object> { ["k"] = new[] { 2, 3 } } };

        // Flattened depth-first and in order: strings and ints stay as leaves, and the dictionary
        // gives its key, then the elements of its value.
        Assert.Equal(new object[] { "a", "k", 2, 3 }, ComplexValueDecomposer.DecomposeValue(value));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
