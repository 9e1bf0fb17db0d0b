using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectErrorsNotification.UI;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 019: the deprecated instances window's view model, made by a project lifetime's factory, sends its
/// products to the project's command bus.
/// </summary>
public sealed class DeprecatedInstancesTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Restore_all_sends_the_deprecated_products_to_the_project()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        var handler = new RestoreHandler();
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation),
            new InstanceRegistration<IProjectLifetimeTag>(handler)));
        var product = new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var viewModel = (DeprecatedInstancesViewModel)new Factory<DeprecatedInstancesViewModelParameters, string, IDeprecatedInstancesViewModel>().Create(project,
            new DeprecatedInstancesViewModelParameters(ConstantList<ProductInstanceId>.Empty, ConstantList.Create(product)), "Removed");

        viewModel.RestoreAllCommand.Execute(null);

        Assert.Equal(product, (await handler.Received.Task.WaitAsync(TimeSpan.FromSeconds(30))).Single());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class RestoreHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, RestoreProductsCommand>
    {
        public TaskCompletionSource<ConstantList<ProductId>> Received { get; } = new();

        public bool TryHandle(RestoreProductsCommand input, out IFallibleCommandOutput<EmptyOutput> output)
        {
            Received.TrySetResult(input.ProductIds);
            output = FallibleCommandOutput.Success();
            return true;
        }
    }
}
