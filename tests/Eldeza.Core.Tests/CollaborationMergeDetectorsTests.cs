/*
 * Tests two merge conflict detectors. Each detector gets a session in which the local and the
 * other branch each hold one transaction of one operation, built by Session and Branch, plus a
 * stub repository from Read. The set-versus-set detector runs inside the overlapping-operations
 * aggregator with an operations merger. The removed-instance detector gets a dependencies provider
 * made of the set-value and remove-reference providers. Assertions check how many conflicts come
 * back and of which type.
 */
using System;
using System.Linq;
using System.Reflection;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductInstance;
using Eldeza.Collaboration.Merge.Detectors;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Detectors.RemovedUsedInstance.ProductInstance;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.Collaboration.Merge.Detectors's detection rules on two branches' operations: overlapping value settings and a removed
/// instance the other branch still changes.
/// </summary>
public sealed class CollaborationMergeDetectorsTests
{
    private static readonly RepositoryObjectId Product = new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));
    /// <summary>
    /// The instance lives in the same model as the product whose instance collection the removal
    /// test edits.
    /// </summary>
    private static readonly RepositoryObjectId Instance = new(Product.ModelId, new ModelObjectId(Guid.NewGuid()));
    private static readonly DataValueFieldId Name = new("Name");

    [Theory]
    [InlineData("Name", "b", true)]
    [InlineData("Name", "a", false)]
    [InlineData("Code", "b", false)]
    public void Branches_setting_one_field_to_different_values_conflict(string otherField, string otherValue, bool conflict)
    {
        // Only the set-versus-set detector is registered, so any conflict counted comes from it.
        var detector = new ConcurrentOverlappingOperationsConflictsAggregator(
            new[] { new ConcurrentOperationsConflictDetectorSetVsSetValue(new ConcurrentMergeConflictIdGenerator()) }, new ConcurrentOperationsMerger());

        // Local sets Name to "a" and the other branch sets the theory's field to its value. With
        // ("Name", "b") one field gets two values, so one SetVsSetValueConflict is expected.
        // ("Name", "a") writes the same value and ("Code", "b") writes another field, and neither
        // may yield that conflict.
        var conflicts = detector.Detect(Session(new SetValueOperation<string>(Instance, Name, "a"), new SetValueOperation<string>(Instance, new DataValueFieldId(otherField), otherValue)), Read()).ToList();

        Assert.Equal(conflict, conflicts.Count == 1 && conflicts[0] is SetVsSetValueConflict);
    }

    [Fact]
    public void An_instance_removed_on_one_branch_and_changed_on_the_other_conflicts()
    {
        // The dependencies provider gets one specific provider for each of the two operation kinds
        // this test uses.
        var detector = new ConcurrentRemovedUsedProductInstanceDetector(new ConcurrentMergeConflictIdGenerator(),
            new ConcurrentOperationDependenciesProvider(new IConcurrentSpecificOperationDependenciesProvider[] { new ConcurrentSetValueOperationDependenciesProvider(), new ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider() }));
        var change = new SetValueOperation<string>(Instance, Name, "b");

        // Local removes Instance from the product's instance collection while the other branch
        // renames it, so exactly one removed-used-instance conflict is expected.
        var conflict = Assert.IsType<RemovedUsedProductInstanceConflict>(Assert.Single(detector.Detect(
            Session(new RemoveReferenceIdFromCollectionOperation(Product, ProductDataFieldIds.ProductInstances, Instance), change), Read())));

        // RemovedInLocal is true because the removal sits in the first branch passed to Session,
        // and the conflict's operations hold the very change object, checked by reference.
        Assert.True(conflict.RemovedInLocal);
        Assert.Equal(1, conflict.ConflictingOperations.Count);
        Assert.Same(change, conflict.ConflictingOperations[0]);
    }

    /// <summary>
    /// The first operation becomes the local branch and the second the other branch; both commit
    /// ids are fresh and the leading argument is left default.
    /// </summary>
    private static MergeSessionConfiguration Session(Operation local, Operation other) =>
        new(default, new CommitId(), new CommitId(), new MergedOperations(new MergedTransactions(Branch(local), Branch(other))));

    private static ConstantList<Transaction> Branch(Operation operation) =>
        ConstantList.Create(new Transaction(new[] { operation }, new TransactionId(), TransactionDescription.Default));

    /// <summary>
    /// A repository in which every object is of the type asked.
    /// </summary>
    private static IMergeRepositoryReadAccess Read()
    {
        // Both proxies use one Answering type. read answers every call with repository, whatever
        // member is asked. repository answers IsInstanceOf with true and throws
        // NotSupportedException naming the member for anything else, so a detector reaching any
        // other repository member fails the test.
        var repository = DispatchProxy.Create<IRepositoryReadAccess, Answering>();
        var read = DispatchProxy.Create<IMergeRepositoryReadAccess, Answering>();
        ((Answering)(object)read).Answer = _ => repository;
        ((Answering)(object)repository).Answer = m => m == "IsInstanceOf" ? true : throw new NotSupportedException(m);
        return read;
    }

    /// <summary>
    /// The Answer function receives only the called member's name, and it must be set right after
    /// Create because it starts as null.
    /// </summary>
    public class Answering : DispatchProxy
    {
        internal Func<string, object?> Answer { get; set; } = null!;

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => Answer(targetMethod!.Name);
    }
}
