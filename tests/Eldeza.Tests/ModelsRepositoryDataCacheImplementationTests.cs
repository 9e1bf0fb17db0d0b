/*
 * Data is pushed straight into internal caches under the server repository's id, and the tests
 * check what the consumers then see. The commits list view model reads the VCS cache and the local
 * changes cache. The client repository joins the old connection points cache and the old meshes
 * cache into one ProductsWithOldFamilies value. Order matters in the second test: the meshes cache
 * is first waited on and cleared, so the connection point half arrives alone.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.Visualization;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.OldFamilies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 214/219: the project's client repository hands Eldeza.Collaboration.Visualization's commits list the VCS data its caches hold, and the
/// rule it joins two caches' halves by.
/// </summary>
public sealed class ModelsRepositoryDataCacheImplementationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_commits_list_shows_the_cached_commits_and_offers_checkout_only_without_uncommitted_changes()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Cache entries are keyed by the server repository's id.
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        var main = new Branch(new BranchId(), "main");
        // A commit on main whose parent is CommitId.EmptyId, with the message "first".
        var commit = new Commit(new CommitId(), CommitId.EmptyId, main.Id, [], "first", null);
        // Pushing VCS data that names this branch and commit lets the view model list the commit.
        new Factory<IConcurrentDataCacheInternal<IVCSData>>().Create(project).PushData(repositoryId, new VCSData(ConstantList.Create(main),
            ConstantList.Create(commit), ConstantSet.Create<CommitId>(), commit.Id, "first", new CollaborationProjectConfiguration(false, string.Empty, string.Empty),
            "main", true, true, true, false));
        var localChanges = new Factory<IConcurrentDataCacheInternal<IVCSLocalChangesData>>().Create(project);

        var viewModel = new Factory<IConcurrentCommitsListViewModel>().Create(project);
        // The row is found by the commit's id.
        viewModel.SelectedCommit = viewModel.Commits.First(row => row.CommitId.Equals(commit.Id));
        Assert.True(viewModel.CanCheckout);

        // One uncommitted local transaction is pushed. Selecting the commit again then shows
        // checkout refused.
        localChanges.PushData(repositoryId, new VCSLocalChangesData(ConstantList.Create(new Transaction([], new TransactionId(), TransactionDescription.Default)), false, true));
        viewModel.SelectedCommit = viewModel.Commits.First(row => row.CommitId.Equals(commit.Id));
        Assert.False(viewModel.CanCheckout);
    }

    [Fact]
    public async Task Products_with_old_families_are_reported_only_once_both_the_connection_point_and_the_mesh_halves_are_cached()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Both halves hold no products; the test only checks when they are joined.
        var connectionPoints = new ProductsWithOldConnectionPointsData(ImmutableDictionary<RepositoryObjectId, ProductWithOldConnectionPoints>.Empty);
        var meshes = new ProductsWithOldMeshesData(ImmutableDictionary<RepositoryObjectId, ProductWithOldMeshes>.Empty);

        var meshesCache = new Factory<IConcurrentDataCacheInternal<IProductsWithOldMeshesData>>().Create(project);
        var meshesEntry = meshesCache.GetOrAddDataCacheEntry(repositoryId);
        // Waits up to 20 s for the meshes cache to fill, then clears it so only the pushed halves
        // count.
        Assert.True(SpinWait.SpinUntil(() => meshesEntry.TryGetData(out _), TimeSpan.FromSeconds(20)));
        meshesCache.ClearData(meshesEntry);

        new Factory<IConcurrentDataCacheInternal<IProductsWithOldConnectionPointsData>>().Create(project).PushData(repositoryId, connectionPoints);
        // With only the connection point half pushed, the client's result is not built on the
        // pushed data.
        Assert.NotSame(connectionPoints, client.GetProductsWithOldFamilies().ProductsWithOldConnectionPointsData);

        meshesCache.PushData(repositoryId, meshes);
        // Once both halves are in, the result equals the pair of exactly the pushed values.
        Assert.Equal(new ProductsWithOldFamilies(connectionPoints, meshes), client.GetProductsWithOldFamilies());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
