using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.Merge;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 070's merge controller of a project lifetime of the started application, on a model whose name was
/// set apart on two branches: the session (070), its conflicts packs (379), 041's resolver and
/// 137's detectors and implicit resolution checker as the container builds them.
/// </summary>
public sealed class CollaborationMergeTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private static readonly RepositoryObjectId Duct = new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));
    private static readonly DataValueFieldId Name = new("Name");

    [Fact]
    public Task A_merge_is_started_its_conflict_resolved_and_the_merge_finished() => InProject(async (controller, branches) =>
    {
        var start = controller.StartMerge(branches.Other, branches.Access);
        Assert.True(controller.TryGetUnresolvedConflicts(start.SessionId, branches.Access, out var conflicts));
        Assert.Equal(MergeConflictsCategory.OverlappingOperations, conflicts.Category);
        Assert.IsType<SetVsSetValueConflict>(conflicts.Conflicts[0]);

        controller.ResolveConflict(start.SessionId, conflicts.Conflicts[0].ConflictId, new SetValueResolutionData(Duct, Name, typeof(string), "b"), branches.Access);

        Assert.False(controller.TryGetUnresolvedConflicts(start.SessionId, branches.Access, out _));
        Assert.True(controller.TryFinishMerge(start.SessionId, branches.Access));
        Assert.Equal(new[] { $"Checkout {branches.Other}", $"Checkout {branches.Local}", $"Merge {branches.Other}", "b", "Merge" }, branches.Log);
        await Task.CompletedTask;
    });

    [Fact]
    public Task A_rollback_undoes_the_resolutions_and_strips_the_merge_commit() => InProject(async (controller, branches) =>
    {
        var start = controller.StartMerge(branches.Other, branches.Access);
        controller.TryGetUnresolvedConflicts(start.SessionId, branches.Access, out var conflicts);
        controller.ResolveConflict(start.SessionId, conflicts.Conflicts[0].ConflictId, new SetValueResolutionData(Duct, Name, typeof(string), "b"), branches.Access);

        controller.Rollback(start.SessionId, branches.Access);

        Assert.Equal(new[] { "b", "Undo", $"Checkout {branches.Local}", $"Strip {branches.MergeCommit}" }, branches.Log.SkipWhile(e => e != "b"));
        await Task.CompletedTask;
    });

    [Fact]
    public Task An_undone_resolution_opens_its_conflict_again() => InProject(async (controller, branches) =>
    {
        var start = controller.StartMerge(branches.Other, branches.Access);
        controller.TryGetUnresolvedConflicts(start.SessionId, branches.Access, out var conflicts);
        controller.ResolveConflict(start.SessionId, conflicts.Conflicts[0].ConflictId, new SetValueResolutionData(Duct, Name, typeof(string), "b"), branches.Access);

        controller.UndoResolutionsInCurrentConflictsPack(start.SessionId, 1, branches.Access);

        Assert.Equal("Undo", branches.Log[^1]);
        Assert.True(controller.TryGetUnresolvedConflicts(start.SessionId, branches.Access, out var again));
        Assert.Equal(conflicts.Conflicts[0].ConflictId, again.Conflicts[0].ConflictId);
        controller.Rollback(start.SessionId, branches.Access);
        await Task.CompletedTask;
    });

    [Fact]
    public Task A_working_copy_that_cannot_merge_is_refused_before_anything_changes() => InProject(async (controller, branches) =>
    {
        branches.CanMerge = false;

        var start = controller.StartMerge(branches.Other, branches.Access);

        Assert.True(start.IsFailed);
        Assert.True(start.Notifications.TryGetErrors(out var errors));
        Assert.Equal(nameof(TransactionsMergeFailureReason.DirtyWorkingCopy), errors[0]);
        Assert.Empty(branches.Log);
        await Task.CompletedTask;
    });

    [Fact]
    public Task A_failed_precondition_refuses_the_merge_after_both_commits_were_examined() => InProject(async (controller, branches) =>
    {
        var start = controller.StartMerge(branches.Other, branches.Access);

        Assert.True(start.IsFailed);
        Assert.Equal(new[] { "examined local", $"Checkout {branches.Other}", "examined other", $"Checkout {branches.Local}" }, branches.Log);
        await Task.CompletedTask;
    }, new RefusingValidator());

    private async Task InProject(Func<IMergeController, Branches, Task> test, params object[] registrations)
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(
            registrations.Append(configuration).Append(configuration.ProjectLocation).Select(r => (IRegistration)new InstanceRegistration<IProjectLifetimeTag>(r)).ToConstantList());
        using var dataProvider = new Factory<IIsolatedLifetimeFactory<IDataProviderLifetimeTag, ILifetime>>().Create(application.Lifetime).Create(configuration);
        var branches = new Branches(new Factory<IRepositoryEventPublisherController>().Create(dataProvider.Value));
        if (registrations.OfType<RefusingValidator>().FirstOrDefault() is { } validator) validator.Log = branches.Log;

        await test(new Factory<IMergeController>().Create(project), branches);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class RefusingValidator : IMergePreconditionValidator
    {
        public List<string> Log { get; set; } = new();

        public void ExamineLocalCommit(IRepositoryReadAccess readAccess, MergeInitializationNotificationsBuilder notificationsBuilder) => Log.Add("examined local");

        public void ExamineOtherCommit(IRepositoryReadAccess readAccess, MergeInitializationNotificationsBuilder notificationsBuilder) => Log.Add("examined other");

        public void ExamineCollectedInfo(MergeInitializationNotificationsBuilder notificationsBuilder) => notificationsBuilder.AddError("cycle");
    }

    /// <summary>
    /// A model with a local and an other branch, each with one transaction setting the duct's name;
    /// what the merge asks of it is written to the log.
    /// </summary>
    private sealed class Branches
    {
        public Branches(IRepositoryEventPublisherController events)
        {
            Current = Local;
            var data = Proxy<IRepositoryConnectionDataAccess>(m => m == "ReadAccess" ? Read : Write);
            var read = Proxy<IMergeRepositoryReadAccess>(m => m == "get_DataAccess" ? Read : Proxy<IRepositoryReadAccess>(_ => null));
            Access = Proxy<IMergeRepositoryWriteAccess>(m => m switch
            {
                "get_ReadAccess" => read,
                "get_DataAccess" => data,
                "get_EventPublisherController" => events,
                _ => Proxy<IRepositoryAccess>(n => n == "get_ReadAccess" ? Proxy<IRepositoryReadAccess>(_ => null) : null),
            });
        }

        public CommitId Local { get; } = new();
        public CommitId Other { get; } = new();
        public CommitId MergeCommit { get; } = new();
        public CommitId Current { get; private set; }
        public bool CanMerge { get; set; } = true;
        public int Undoable { get; private set; }
        public List<string> Log { get; } = new();
        public IMergeRepositoryWriteAccess Access { get; }

        private IDataProviderReadAccess Read => new ReadAccess(this);

        private IDataProviderWriteAccess Write => Proxy<IDataProviderWriteAccess>((m, a) =>
        {
            Log.Add(m switch { "SetValue" => (string)a[2]!, "Checkout" or "TryStrip" or "Merge" => $"{m.Replace("Try", "")} {a[0]}", "AmendCurrentCommit" => (string)a[0]!, _ => m });
            Undoable += m switch { "SetValue" => 1, "Undo" => -1, _ => 0 };
            if (m == "Checkout") Current = (CommitId)a[0]!;
            if (m != "Merge") return m == "TryStrip" ? StripResult.Success : null;
            Current = MergeCommit;
            return new TransactionsMergeResult(MergeCommit, new MergedTransactions(Branch("a"), Branch("b")));
        });

        private static ConstantList<Transaction> Branch(string name) =>
            ConstantList.Create(new Transaction(new Operation[] { new SetValueOperation<string>(Duct, Name, name) }, new TransactionId(), TransactionDescription.Default));
    }

    private sealed class ReadAccess(Branches branches) : IDataProviderReadAccess
    {
        public bool CanUndo => branches.Undoable > 0;
        public bool CanRedo => false;
        public int UndoStackCount => branches.Undoable;
        public CommitId GetCurrentCommitId() => branches.Current;
        public ReadOnlyList<Transaction> GetLastTransactions(int count) => Array.Empty<Transaction>();

        public bool CanMerge(CommitId commitId, out TransactionsMergeFailureReason failureReason)
        {
            failureReason = TransactionsMergeFailureReason.DirtyWorkingCopy;
            return branches.CanMerge;
        }

        // The merge reads none of these.
        public int RedoStackCount => throw new NotSupportedException();
        public IEnumerable<RepositoryObjectId> GetModelsIds() => throw new NotSupportedException();
        public bool IsModel(ModelId modelId) => throw new NotSupportedException();
        public RepositoryObjectId GetRootModelId(ModelId modelId) => throw new NotSupportedException();
        public bool IsObject(InstanceId instanceId) => throw new NotSupportedException();
        public DataTypeId GetDataTypeId(InstanceId instanceId) => throw new NotSupportedException();
        public IEnumerable<RepositoryObjectId> GetObjectsIdsOfDataTypes(ModelId modelId, ConstantSet<DataTypeId> dataTypeIds) => throw new NotSupportedException();
        public T GetValue<T>(RepositoryObjectId objectId, DataValueFieldId fieldId) => throw new NotSupportedException();
        public RepositoryObjectId? GetReferenceId(RepositoryObjectId objectId, DataReferenceFieldId fieldId) => throw new NotSupportedException();
        public ReadOnlySet<RepositoryObjectId> GetReferenceIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId) => throw new NotSupportedException();
        public bool ContainsInReferencesIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, RepositoryObjectId itemId) => throw new NotSupportedException();
        public int GetReferencesCount(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId) => throw new NotSupportedException();
        public IEnumerable<RepositoryObjectId> GetReferenceIdsFromDictionary(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId) => throw new NotSupportedException();
        public ReadOnlyDictionary<TKey, RepositoryObjectId> GetReferenceDictionaryIds<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId) => throw new NotSupportedException();
        public bool TryGetDictionaryReferenceId<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, TKey key, out RepositoryObjectId referencedId) => throw new NotSupportedException();
        public int GetReferenceDictionaryIdsCount(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId) => throw new NotSupportedException();
        public ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId) => throw new NotSupportedException();
        public ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds(RepositoryObjectId objectId, DataReferenceFieldId fieldId) => throw new NotSupportedException();
        public bool TryGetReferenceIdFromCache<TKey>(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, TKey key, out RepositoryObjectId referencedId) => throw new NotSupportedException();
        public void PutReferenceIdToCache<TKey>(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, TKey key, RepositoryObjectId referencedId) => throw new NotSupportedException();
        public ReadOnlyDictionary<InstanceFieldId, IDataField> GetCurrentContextInstanceValues(RepositoryObjectId objectId) => throw new NotSupportedException();
        public ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields(RepositoryObjectId objectId) => throw new NotSupportedException();
        public bool TryGetCurrentContextInstanceValue<T>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out T value) => throw new NotSupportedException();
        public bool IsInstanceValueOpened(InstanceFieldId fieldId) => throw new NotSupportedException();
        public IEnumerable<FieldValue<T>> GetFieldsOfType<T>(ModelId modelId) => throw new NotSupportedException();
        public T GetFieldDefaultValue<T>() => throw new NotSupportedException();
        public ConstantList<Commit> GetCommits() => throw new NotSupportedException();
        public Commit GetCommit(CommitId commitId) => throw new NotSupportedException();
        public ConstantList<Branch> GetBranches() => throw new NotSupportedException();
        public Branch GetBranch(BranchId branchId) => throw new NotSupportedException();
        public ConstantList<Transaction> LocalUncommittedChanges() => throw new NotSupportedException();
        public ReadOnlySet<CommitId> GetServerCommitIds() => throw new NotSupportedException();
        public bool CanCommitToCurrentBranch() => throw new NotSupportedException();
        public bool CanAmendCurrentCommit() => throw new NotSupportedException();
        public bool CanAmendCurrentCommitInNewBranch() => throw new NotSupportedException();
        public bool IsAttachedToServer() => throw new NotSupportedException();
        public ICollaborationProjectConfiguration GetCurrentServerConfiguration() => throw new NotSupportedException();
    }

    private static T Proxy<T>(Func<string, object?> answer) => Proxy<T>((m, _) => answer(m));

    private static T Proxy<T>(Func<string, object?[], object?> answer)
    {
        var proxy = DispatchProxy.Create<T, Answering>();
        ((Answering)(object)proxy!).Answer = answer;
        return proxy;
    }

    public class Answering : DispatchProxy
    {
        internal Func<string, object?[], object?> Answer { get; set; } = null!;

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => Answer(targetMethod!.Name, args!);
    }
}
