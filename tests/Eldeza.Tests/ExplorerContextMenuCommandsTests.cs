using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 173's context menu commands as the project explorer reaches them, in a project lifetime of the started application.
/// </summary>
public sealed class ExplorerContextMenuCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Add_2D_view_on_a_component_sends_a_projected_view_named_2D_view_to_the_project()
    {
        var handler = new AddViewHandler();
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application, new InstanceRegistration<IProjectLifetimeTag>(handler));
        var product = new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var item = new ProductItem("Fan", product, new Factory<IProductItemClickHandler>().Create(project), new(ConstantList.Create(BuiltInCategories.Components)), new RepositoryItemComparer());

        var command = Commands(project).Single(c => c.Id == "Add2DViewContextMenuCommand");
        // 167's menu and command hand the executor a WPF owner window, a type that cannot load here: the test enters at
        // the registered executor's own step for one item.
        var executor = command.GetType().GetProperty("Executor", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(command)!;
        await (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Single(m => m.Name == "ExecuteAsync").Invoke(executor, [item])!;

        var sent = await handler.Received.Task.WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Equal((product.ModelId, "2D view", true), (sent.ProductId, sent.CreationData.ViewName, sent.CreationData.ShowProjection));
    }

    [Fact]
    public async Task Views_are_added_to_components_only()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        var addView = Commands(project).Where(c => c.Id.StartsWith("Add", StringComparison.Ordinal) && c.Id.Contains("DView", StringComparison.Ordinal)).ToArray();
        bool Offered(CategoryName category) => addView.All(c => c.CanExecute([new ProductItem("Fan", ProductId.Empty, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer())]));

        Assert.Equal(2, addView.Length);
        Assert.Equal([true, false, false], new[] { BuiltInCategories.Components, BuiltInCategories.DocumentationSets, BuiltInCategories.Template }.Select(Offered));
    }

    private async Task<IAsyncNestedLifetime> OpenProject(StartedApplication application, params IRegistration[] registrations)
    {
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        IRegistration[] all = [new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation), .. registrations];
        return await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(all.ToConstantList());
    }

    private static IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>> Commands(ILifetime project) =>
        new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project);

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class AddViewHandler : IConcurrentRepositoryCommandHandler<DwgProductViewData, AddDwgViewToProductCommand>
    {
        public TaskCompletionSource<AddDwgViewToProductCommand> Received { get; } = new();

        public bool TryHandle(AddDwgViewToProductCommand input, out DwgProductViewData output)
        {
            Received.TrySetResult(input);
            output = null!;
            return false;
        }
    }
}
