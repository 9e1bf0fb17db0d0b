/*
 * Creates a project lifetime directly from a configuration that points at the temporary folder. It
 * adds a product, deprecates it through the repository commands client, and checks that the flag
 * is set. It then builds the deprecated instances view model through the factory with that product
 * in its product list. It runs the restore-all command and polls until the product no longer reads
 * as deprecated. IsDeprecated opens a new read connection on every call, so each poll reads
 * through its own connection.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ProjectErrorsNotification.UI;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectErrorsNotification.UI: the deprecated instances window's view model, made by a project lifetime's factory, sends its
/// products to the project's command bus, where Eldeza.Editor.Basic.Reactors's restore handler restores them.
/// </summary>
public sealed class DeprecatedInstancesTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Restore_all_restores_the_deprecated_products_of_the_project()
    {
        using var application = new StartedApplication(_dataFolder);
        // The folder is created before the project lifetime is made, because the configuration
        // points at it.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // Both the configuration and its project location are registered as instances in the
        // project scope.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId product = default;
        Assert.True(repository.TryExecuteTransaction(access => product = access.NewProduct().Id, TransactionDescription.AddingProduct));
        var deprecation = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new DeprecateProductCommand(product.ModelId)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(deprecation.TryGetOutput(out _));
        Assert.True(IsDeprecated(repository, product));
        // The instance list is empty and only the product is offered for restore. The result is
        // cast to the concrete view model type, and a different type would throw and fail the
        // test.
        var viewModel = (DeprecatedInstancesViewModel)new Factory<DeprecatedInstancesViewModelParameters, string, IDeprecatedInstancesViewModel>().Create(project,
            new DeprecatedInstancesViewModelParameters(ConstantList<ProductInstanceId>.Empty, ConstantList.Create(product)), "Removed");

        viewModel.RestoreAllCommand.Execute(null);

        await Poll.Whether(() => !IsDeprecated(repository, product));

        // The poll's own outcome is not asserted; this final read decides the test.
        Assert.False(IsDeprecated(repository, product));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static bool IsDeprecated(IConcurrentRepository repository, ProductId product)
    {
        using var read = repository.ReadConnection(false);
        // The lookup passes ObjectAccessStrategy.Any, and the test needs the product to be found
        // both while deprecated and after it is restored.
        Assert.True(read.TryGetProduct(product, out var readProduct, ObjectAccessStrategy.Any));
        return readProduct.Deprecated;
    }
}
