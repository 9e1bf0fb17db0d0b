/*
 * Tests the commit graph layout, the branch rename check, the local changes list and the
 * descendant lookup over a small hand-built history. Commits makes four commits on two branches: b
 * on feature and c on main both come from a, and m on main has c as its parent and b as its second
 * parent. Only the graph test opens a project lifetime; the local changes test uses the
 * application lifetime, and the rest need no application at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.Visualization;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.StructLinq;
using Xunit;
using DataProviderStrings = Eldeza.ModelsRepository.DataProvider.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Collaboration.Visualization: the commit graph as a project lifetime's tree builder lays it out, the branch rename check, the local
/// changes list and the commits a strip takes.
/// </summary>
public sealed class CollaborationVisualizationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The branch ids are new for each test instance; Commits and the graph assertions both use
    /// them.
    /// </summary>
    private readonly Branch _main = new(new BranchId(), "main");
    private readonly Branch _feature = new(new BranchId(), "feature");

    [Fact]
    public async Task The_graph_puts_a_branch_beside_main_and_joins_it_at_the_merge_newest_first()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var (a, b, c, m) = Commits();
        // Only a is in the set passed with the commits, and only a is reported as Published below.
        var builder = new Factory<ConstantList<Branch>, CommitsCollection, IConcurrentCommitsTreeBuilder>().Create(project,
            ConstantList.Create(_main, _feature), new CommitsCollection(ConstantList.Create(a, b, c, m), ConstantSet.Create(a.Id)));

        // c is given as the current commit, and its row (rows[1]) is the one expanded.
        var rows = builder.BuildRepresentations(new CommitId(c.Id.Value), new NoMenu());

        // Rows run newest first, ending with an extra EmptyId row whose status is Special.
        Assert.Equal(new[] { m.Id, c.Id, b.Id, a.Id, CommitId.EmptyId }, rows.Select(r => r.CommitId));
        // Only b sits in column 1, beside main.
        Assert.Equal(new[] { 0, 0, 1, 0, 0 }, rows.Select(r => r.CommitLinePosition));
        Assert.Equal(new[] { CommitStatus.Local, CommitStatus.Local, CommitStatus.Local, CommitStatus.Published, CommitStatus.Special },
            rows.Select(r => r.CommitStatus));
        // In m's row the feature line runs from column 1 to column 0, joining main at the merge.
        Assert.Equal(new[] { (0, 0, _main.Id), (1, 0, _feature.Id) }, rows[0].GraphLines.Select(l => (l.StartPosition, l.EndPosition, l.BranchId)));
        // In b's row the feature line runs from column 0 to column 1, leaving main.
        Assert.Equal(new[] { (0, 0, _main.Id), (0, 1, _feature.Id) }, rows[2].GraphLines.Select(l => (l.StartPosition, l.EndPosition, l.BranchId)));
        Assert.Equal("feature", rows[2].BranchName);
        Assert.True(rows[1].IsCommitExpanded);
    }

    [Fact]
    public void A_new_branch_name_must_be_neither_blank_nor_an_existing_name_in_any_case()
    {
        var viewModel = new BranchRenameViewModel("main", new StructEnumerable<string>(new[] { "main", "feature" }));

        // "FEATURE" is refused because it matches "feature" when case is ignored, and " " is
        // refused as blank.
        viewModel.NewName = "FEATURE";
        Assert.False(viewModel.IsNameCorrect);
        viewModel.NewName = " ";
        Assert.False(viewModel.IsNameCorrect);
        viewModel.NewName = "fix";
        Assert.True(viewModel.IsNameCorrect);
    }

    [Fact]
    public void Local_changes_are_listed_newest_first_and_an_unknown_description_is_named_so()
    {
        using var application = new StartedApplication(_dataFolder);
        var builder = new Factory<IConcurrentLocalChangesRepresentationBuilder>().Create(application.Lifetime);

        // The second transaction's description is -1, a value that was cast into the enum.
        var rows = builder.BuildRepresentations(new[]
        {
            new Transaction([], new TransactionId(), TransactionDescription.Default),
            new Transaction([], new TransactionId(), (TransactionDescription)(-1))
        });

        // The -1 transaction, given last, comes out first and is named UnknownTransaction.
        Assert.Equal(DataProviderStrings.UnknownTransaction, rows[0].Description);
        Assert.NotEqual(DataProviderStrings.UnknownTransaction, rows[1].Description);
    }

    [Fact]
    public void A_strip_takes_the_commits_that_follow_through_either_parent()
    {
        var (a, b, c, m) = Commits();
        // The published set is empty here, so the provider sees every commit.
        var provider = new CommitsCollection(ConstantList.Create(a, b, c, m), ConstantSet.Create<CommitId>()).LocalCommitsProvider;

        // b's only descendant is m, reached through m's second parent; a has three: b, c and m.
        Assert.Equal(new[] { m.Id }, provider.GetAllDescendants(b.Id).ToArray());
        Assert.Equal(3, provider.GetAllDescendants(a.Id).ToArray().Length);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// a on main, b on feature from a, c on main from a, m on main merging b into c.
    /// </summary>
    private (Commit A, Commit B, Commit C, Commit M) Commits()
    {
        var a = new Commit(new CommitId(), CommitId.EmptyId, _main.Id, [], "a", null);
        var b = new Commit(new CommitId(), a.Id, _feature.Id, [], "b", null);
        var c = new Commit(new CommitId(), a.Id, _main.Id, [], "c", null);
        // The last argument, b.Id, makes b the second parent of m.
        return (a, b, c, new Commit(new CommitId(), c.Id, _main.Id, [], "m", b.Id));
    }

    /// <summary>
    /// Offers no menu items for any commit.
    /// </summary>
    private sealed class NoMenu : ICommitContextMenuCommandsProvider
    {
        public IReadOnlyList<ContextMenuItem> Create(CommitId commitId, BranchId branchId, string branchName, CommitStatus commitStatus,
            CommitsCollection allCommitsCollection, ConstantDictionary<BranchId, Branch> allBranches) => [];
    }
}
