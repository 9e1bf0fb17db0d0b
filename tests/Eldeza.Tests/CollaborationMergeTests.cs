/*
 * Runs the project's merge commands end to end on a real project kept in a temporary data folder.
 * Each test goes through InProject, which starts the application, opens a project lifetime and has
 * Branches build two branches from one shared commit that rename the same custom family
 * description differently, leaving "local" checked out. Tests then send merge commands through
 * Branches.Send, which fails the test when a command yields no output or takes longer than 30
 * seconds. They read the name and the version history back from the repository. Dispose deletes
 * the data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Collaboration.Merge;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.VCS;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.VCS;
using Eldeza.RepositoryCommands.VCS.Merge;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Collaboration.Merge's merge as the open project's command bus runs it (Eldeza.RepositoryCommands.VCS.Handlers's merge handlers, the repository's merge controller with
/// Eldeza.Collaboration.Merge.ConflictsPack's conflicts packs, Eldeza.Collaboration.Merge.Resolvers's resolver and Eldeza.Collaboration.Merge.Detectors's detectors): a family description renamed apart on two branches of
/// the project's repository (Eldeza.ModelsRepository.CollaborationDataProvider's working copy), the branch "other" merged into "local", the names read back.
/// </summary>
public sealed class CollaborationMergeTests : IDisposable
{
    /// <summary>
    /// xUnit builds one class instance per test, so each test gets its own folder; the "N" format
    /// gives 32 hex digits with no dashes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public Task A_merge_is_started_its_conflict_resolved_and_the_merge_committed_with_the_resolved_name() => InProject(async branches =>
    {
        // The start output carries the SessionId that every later command of this merge must pass.
        var start = await branches.Send(new StartMergeCommand(branches.Other));
        var conflicts = await branches.Send(new GetUnresolvedConflictsCommand(start.SessionId));
        Assert.Equal(MergeConflictsCategory.OverlappingOperations, conflicts.Category);
        // Both branches set the same field of the same description, so exactly one set-versus-set
        // value conflict is expected.
        var conflict = Assert.IsType<SetVsSetValueConflict>(Assert.Single(conflicts.Conflicts.AsReadOnly()));
        // Each side of the conflict holds the name its own branch wrote in Make.
        Assert.Equal(("local", "other"), (conflict.LocalOperation.NewValue, conflict.OtherOperation.NewValue));

        // The resolution sets the conflicting field to "merged", using the object and field ids of
        // the local side.
        await branches.Send(new ResolveMergeConflictCommand(start.SessionId, conflict.ConflictId, branches.Resolution(conflict, "merged")));

        // This yields true because the only conflict is resolved; in the undo test the same
        // command yields false.
        Assert.True(await branches.Send(new TryFinishMergeCommand(start.SessionId)));
        Assert.Equal("merged", branches.Name());
        using var vcs = branches.Repository.VCSReadConnection();
        var merge = vcs.GetCommit(vcs.GetCurrentCommitId());
        // The finished merge is a new commit whose first parent is Local and whose second parent
        // is Other.
        Assert.Equal((branches.Local, branches.Other), (merge.ParentId, merge.SecondParentId));
    });

    [Fact]
    public Task A_rollback_undoes_the_resolutions_and_strips_the_merge_commit() => InProject(async branches =>
    {
        var start = await branches.Send(new StartMergeCommand(branches.Other));
        var conflict = (await branches.Send(new GetUnresolvedConflictsCommand(start.SessionId))).Conflicts[0];
        await branches.Send(new ResolveMergeConflictCommand(start.SessionId, conflict.ConflictId, branches.Resolution((SetVsSetValueConflict)conflict, "merged")));

        // After rollback, the name, the current commit and the commit count must all be back where
        // Make left them.
        await branches.Send(new RollbackMergeCommand(start.SessionId));

        Assert.Equal("local", branches.Name());
        using var vcs = branches.Repository.VCSReadConnection();
        Assert.Equal(branches.Local, vcs.GetCurrentCommitId());
        // An unchanged count shows that no merge commit remains among the repository's commits.
        Assert.Equal(branches.CommitCount, vcs.GetCommits().Count);
    });

    [Fact]
    public Task An_undone_resolution_opens_its_conflict_again() => InProject(async branches =>
    {
        var start = await branches.Send(new StartMergeCommand(branches.Other));
        var conflict = (await branches.Send(new GetUnresolvedConflictsCommand(start.SessionId))).Conflicts[0];
        await branches.Send(new ResolveMergeConflictCommand(start.SessionId, conflict.ConflictId, branches.Resolution((SetVsSetValueConflict)conflict, "merged")));

        // The count 1 undoes the single resolution made above, so the conflict should come back
        // under its old id.
        await branches.Send(new UndoResolutionsInCurrentConflictsPackCommand(start.SessionId, 1));

        var again = await branches.Send(new GetUnresolvedConflictsCommand(start.SessionId));
        Assert.Equal(conflict.ConflictId, Assert.Single(again.Conflicts.AsReadOnly()).ConflictId);
        Assert.False(await branches.Send(new TryFinishMergeCommand(start.SessionId)));
        // Ends the unfinished merge session before the project lifetime is disposed.
        await branches.Send(new RollbackMergeCommand(start.SessionId));
    });

    [Fact]
    public Task A_working_copy_with_uncommitted_changes_is_refused_before_anything_changes() => InProject(async branches =>
    {
        // The rename is not committed, so the working copy has an uncommitted change when the
        // merge starts.
        branches.Rename("uncommitted");

        var start = await branches.Send(new StartMergeCommand(branches.Other));

        Assert.True(start.IsFailed);
        Assert.True(start.Notifications.TryGetErrors(out var errors));
        // The refusal arrives as a failed output whose first error text is the name of the
        // DirtyWorkingCopy reason.
        Assert.Equal(nameof(TransactionsMergeFailureReason.DirtyWorkingCopy), errors[0]);
        using var vcs = branches.Repository.VCSReadConnection();
        // Neither the current commit nor the number of commits changed, so the refusal came before
        // any commit was made.
        Assert.Equal((branches.Local, branches.CommitCount), (vcs.GetCurrentCommitId(), vcs.GetCommits().Count));
    });

    [Fact]
    public Task A_failed_precondition_refuses_the_merge_after_both_commits_were_examined() => InProject(async branches =>
    {
        // The RefusingValidator given to InProject is registered in the project lifetime, and the
        // merge start reaches it.
        var start = await branches.Send(new StartMergeCommand(branches.Other));

        Assert.True(start.IsFailed);
        Assert.True(start.Notifications.TryGetErrors(out var errors));
        Assert.Equal("cycle", Assert.Single(errors.AsReadOnly()));
        // Both examine methods ran, local first, even though the single error is added only by
        // ExamineCollectedInfo.
        Assert.Equal(new[] { "examined local", "examined other" }, branches.Validator!.Log);
        using var vcs = branches.Repository.VCSReadConnection();
        Assert.Equal((branches.Local, branches.CommitCount), (vcs.GetCurrentCommitId(), vcs.GetCommits().Count));
        Assert.Equal("local", branches.Name());
    }, new RefusingValidator());

    /// <summary>
    /// Opens a project and makes its two branches: a family description committed on "main", renamed "other" in a
    /// second commit there, and renamed "local" in a commit of the branch "local" made from the first; "local" is
    /// checked out.
    /// </summary>
    private async Task InProject(Func<Branches, Task> test, RefusingValidator? validator = null)
    {
        // The using declarations dispose in reverse order, so the project lifetime below is
        // disposed before the application.
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // Both the configuration and its ProjectLocation are registered, so the project lifetime
        // can resolve either of them.
        var registrations = new List<object> { configuration, configuration.ProjectLocation };
        // The validator is registered only when one is given, so the other tests run without it.
        if (validator is not null)
        {
            registrations.Add(validator);
        }

        // Each object becomes an instance registration under the project lifetime tag.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(
            registrations.Select(r => (IRegistration)new InstanceRegistration<IProjectLifetimeTag>(r)).ToConstantList());
        var branches = new Branches(new Factory<IConcurrentRepository>().Create(project), new Factory<IConcurrentRepositoryCommandsClient>().Create(project), validator);
        // Make must finish first, because the tests read Local, Other, CommitCount and the
        // description it creates.
        await branches.Make();

        await test(branches);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Records both examine calls and always adds a "cycle" error from ExamineCollectedInfo, so
    /// every merge start that uses it fails.
    /// </summary>
    private sealed class RefusingValidator : IMergePreconditionValidator
    {
        public List<string> Log { get; } = new();

        public void ExamineLocalCommit(IRepositoryReadAccess readAccess, MergeInitializationNotificationsBuilder notificationsBuilder) => Log.Add("examined local");

        public void ExamineOtherCommit(IRepositoryReadAccess readAccess, MergeInitializationNotificationsBuilder notificationsBuilder) => Log.Add("examined other");

        public void ExamineCollectedInfo(MergeInitializationNotificationsBuilder notificationsBuilder) => notificationsBuilder.AddError("cycle");
    }

    /// <summary>
    /// Holds the repository, the commands client and the ids that Make records, so the tests can
    /// drive and check one project.
    /// </summary>
    private sealed class Branches(IConcurrentRepository repository, IConcurrentRepositoryCommandsClient client, RefusingValidator? validator)
    {
        /// <summary>
        /// Set by the first transaction in Make; Rename, Name and the resolution all depend on Make
        /// having run.
        /// </summary>
        private InstanceId _description;

        public IConcurrentRepository Repository => repository;

        public RefusingValidator? Validator => validator;

        /// <summary>
        /// This and Other stay null until Make assigns them.
        /// </summary>
        public CommitId Local { get; private set; } = null!;

        public CommitId Other { get; private set; } = null!;

        /// <summary>
        /// The commits the repository holds once both branches are made.
        /// </summary>
        public int CommitCount { get; private set; }

        /// <summary>
        /// Creates the description "Marks" and commits it on a new branch "main" (first). It
        /// renames it "other" and commits (Other), checks out first, then renames it "local" and
        /// commits on a new branch "local" (Local). Both tips therefore change the same name from
        /// the same parent.
        /// </summary>
        public async Task Make()
        {
            Assert.True(repository.TryExecuteTransaction(access => _description = access.NewCustomFamilyDescription("Marks").Id,
                new TransactionInfo(TransactionDescription.Default, TransactionMode.Default)));
            await Send(new CreateCommitInNewBranchCommand("Marks", "main"));
            var first = CurrentCommit();
            Rename("other");
            await Send(new CreateCommitCommand("Other name"));
            Other = CurrentCommit();
            // Checking out first makes the local branch start from the commit before the "other"
            // rename.
            await Send(new CheckoutCommand(first));
            Rename("local");
            await Send(new CreateCommitInNewBranchCommand("Local name", "local"));
            Local = CurrentCommit();
            using var vcs = repository.VCSReadConnection();
            CommitCount = vcs.GetCommits().Count;
        }

        /// <summary>
        /// Runs a default transaction that looks up the description and sets its name, asserting
        /// that both the lookup and the transaction succeed.
        /// </summary>
        public void Rename(string name) => Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetCustomFamilyDescription(_description, out var description));
            description.Name = name;
        }, new TransactionInfo(TransactionDescription.Default, TransactionMode.Default)));

        public string Name()
        {
            using var read = repository.ReadConnection(false);
            // Single throws unless exactly one description carries the id from Make.
            return read.CustomFamilyDescriptions.Single(d => d.Id.Equals(_description)).Name;
        }

        public SetValueResolutionData Resolution(SetVsSetValueConflict conflict, string name) =>
            new(conflict.LocalOperation.ObjectId, conflict.LocalOperation.FieldId, typeof(string), name);

        public async Task<TOutput> Send<TOutput>(IRepositoryCommand<TOutput> command)
        {
            // WaitAsync throws a TimeoutException after 30 seconds, so a stuck command fails the
            // test instead of hanging it.
            var result = await client.ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));
            // The command's name is the assertion message, which shows which command returned no
            // output.
            Assert.True(result.TryGetOutput(out var output), command.Name);
            return output;
        }

        private CommitId CurrentCommit()
        {
            using var vcs = repository.VCSReadConnection();
            return vcs.GetCurrentCommitId();
        }
    }
}
