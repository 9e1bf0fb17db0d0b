using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 195's trace system handlers, which the manual trace routing command (196, still out of the build) asks through the
/// command bus of a project opened in the started application: the system set in a view is the one read back as the
/// view's current trace system; a view that holds no system selection yet answers with a failure.
/// </summary>
public sealed class ManualTraceRoutingCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_system_set_in_a_view_is_its_current_trace_system_and_a_view_without_one_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId view = default;
        ProductId system = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            system = access.NewProduct().Id;
            view = access.NewProduct().NewView<IProductSpaceDwgView>().Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var unset = await client.ExecuteCommandAsync(new GetCurrentTraceSystemCommand(view)).WaitAsync(TimeSpan.FromSeconds(30));
        var set = await client.ExecuteCommandAsync(new SetSystemCommand(system.AsUntyped().DataObjectId, view)).WaitAsync(TimeSpan.FromSeconds(30));
        var current = await client.ExecuteCommandAsync(new GetCurrentTraceSystemCommand(view)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.False(unset.TryGetOutput(out _));
        Assert.True(set.TryGetOutput(out _));
        Assert.True(current.TryGetOutput(out var read));
        Assert.Equal(system, read);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
