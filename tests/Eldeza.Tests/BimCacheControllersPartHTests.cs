/*
 * Tests the VCS data a client sees in a project, across closing the project and opening it again
 * on the same data folder, and the drawable data of element and trace graphic symbols placed on a
 * view. The VCS tests write in one project lifetime, let it dispose at the end of its await using
 * block, then build a second lifetime with Reopen and read the data through VCSDataOf, which polls
 * the entry keyed by the repository id. DataOf waits for a view facade's drawable data as the
 * helper of the same name in BimCacheControllersPartFTests does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.VCS;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.VCS;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataCache.Implementation's VCS controllers in an open project (a commit reaches the client's VCS data and is read back when the project
/// opens again; a project written without a commit opens again) and Eldeza.Bim.CacheControllers's element and trace graphic symbol controllers,
/// which get the product instance cache from its wrapper.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimCacheControllersPartHTests : IDisposable
{
    /// <summary>
    /// Unique per test-class instance, so the reopened project reads only what this test wrote.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_commit_sent_through_the_command_bus_reaches_the_clients_vcs_data_and_is_read_back_after_reopening()
    {
        using var application = new StartedApplication(_dataFolder);
        // The block disposes the first project lifetime before Reopen builds a second one on the
        // same folder.
        await using (var project = await application.OpenProject(_dataFolder))
        {
            Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(
                access => access.NewProduct(), TransactionDescription.AddingProduct));

            // The command names the commit message and the new branch; WaitAsync throws a
            // TimeoutException after thirty seconds, which fails the test.
            await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
                .ExecuteCommandAsync(new CreateCommitInNewBranchCommand("First", "Main")).WaitAsync(TimeSpan.FromSeconds(30));

            var client = new Factory<IConcurrentClientRepository>().Create(project);
            // The client's data is polled until it reports "First" as the current commit, and it
            // must then list exactly one local commit.
            Assert.True(SpinWait.SpinUntil(() => client.GetVCSData().CurrentCommitMessage == "First", TimeSpan.FromSeconds(20)));
            Assert.Single(client.GetVCSData().LocalCommits.ToArray());
        }

        await using var reopened = await Reopen(application);
        var data = VCSDataOf(reopened);
        // After reopening, the commit message and the branch name "Main" from the command are read
        // back, and the branch accepts commits.
        Assert.Equal(("First", "Main", true), (data.CurrentCommitMessage, data.CurrentBranchName, data.CanCommitToCurrentBranch));
    }

    [Fact]
    public async Task A_project_written_without_a_commit_opens_again_with_no_current_commit()
    {
        using var application = new StartedApplication(_dataFolder);
        await using (var project = await application.OpenProject(_dataFolder))
        {
            Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(
                access => access.NewProduct(), TransactionDescription.AddingProduct));
        }

        // No commit was made before the first lifetime closed, so the reopened project has none to
        // read.
        await using var reopened = await Reopen(application);
        var data = VCSDataOf(reopened);

        // The empty commit read from the file is the empty commit.
        Assert.Equal(CommitId.EmptyId, data.CurrentCommitId);
        // With no current commit the branch does not accept commits, and no local commits are
        // listed.
        Assert.False(data.CanCommitToCurrentBranch);
        Assert.Empty(data.LocalCommits.ToArray());
    }

    [Fact]
    public async Task A_view_s_element_and_trace_graphic_symbols_get_their_hidden_instance_s_entries()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ViewId viewId = default;
        ProductInstanceId hidden = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // The hidden instance is an instance of a fresh empty product placed inside the view's
            // product.
            hidden = product.NewProductInstance(access.NewProduct()).Id;
            var view = product.NewView<IProductSpaceDwgView>();
            viewId = view.Id;
            // Both symbols hide the same instance, so both drawable entries should resolve it.
            view.AddPredefinedFamily<IElementGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, hidden)
                .SetProperty(symbol => symbol.Transformation, TransformationMatrix.Identity);
            view.AddPredefinedFamily<ITraceGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, hidden)
                .SetProperty(symbol => symbol.OffsetPoints, new List<Position3D>())
                .SetProperty(symbol => symbol.Transformation, TransformationMatrix.Identity);
        }, TransactionDescription.AddingProduct));

        var element = DataOf<IElementGraphicSymbol, IElementGraphicSymbolData>(project, viewId);
        var trace = DataOf<ITraceGraphicSymbol, ITraceGraphicSymbolData>(project, viewId);

        // For the element symbol the hidden instance is both the nested and the bound instance; no
        // symbol path was set, so the path is the empty string.
        Assert.Equal(hidden.AsUntyped(), element.NestedInstanceData.Id);
        Assert.Equal(hidden.AsUntyped(), element.BoundInstanceData.Id);
        Assert.Equal(string.Empty, element.GraphicSymbolPath);
        Assert.Equal(hidden.AsUntyped(), trace.NestedInstanceData.Id);
    }

    /// <summary>
    /// Builds a project lifetime directly on the application lifetime, registering the
    /// configuration for "Project1" in this test's data folder and its project location as
    /// instances of the project scope, so the services resolved from the returned lifetime read
    /// them.
    /// </summary>
    private async Task<IAsyncNestedLifetime> Reopen(StartedApplication application)
    {
        var configuration = new ProjectConfiguration(true, _dataFolder, "Project1");
        return await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
    }

    /// <summary>
    /// Polls the VCS cache without creating an entry, keyed by the project's server repository id,
    /// until an entry exists and has data, for up to twenty seconds.
    /// </summary>
    private static IVCSData VCSDataOf(ILifetime project)
    {
        var cache = new Factory<IConcurrentDataCache<IVCSData>>().Create(project);
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        IVCSData? data = null;
        Assert.True(SpinWait.SpinUntil(() => cache.GetCacheEntryOrNull(repositoryId) is { } entry && entry.TryGetData(out data), TimeSpan.FromSeconds(20)));
        return data!;
    }

    private static TData DataOf<TFacade, TData>(ILifetime project, ViewId viewId) where TFacade : class, IPredefinedFamilyFacade
    {
        IDataCacheEntry<IDrawableFamilyData> entry;
        using (var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection())
        {
            Assert.True(read.TryGetProductView(viewId, out var view));
            entry = new Factory<IConcurrentPredefinedDrawableFamilyDataCacheController>().Create(project)
                .GetOrAddDataCacheEntry(view.GetPredefinedFacades<TFacade>().Single().FamilyId);
        }

        IDrawableFamilyData? data = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out data), TimeSpan.FromSeconds(20)));
        return Assert.IsAssignableFrom<TData>(data);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
