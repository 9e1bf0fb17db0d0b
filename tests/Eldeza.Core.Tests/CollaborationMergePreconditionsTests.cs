/*
 * Tests two merge precondition validators fed by DispatchProxy stubs: a product traverser whose
 * every call plays one scripted callback, and commits whose every member returns a fixed product
 * list. Each test calls ExamineLocalCommit, ExamineOtherCommit and ExamineCollectedInfo in that
 * order on one notifications builder, then reads the built errors.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Preconditions.Validators;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.Collaboration.Merge.Preconditions's precondition of a merge: products that depend on each other in a cycle refuse it, naming the
/// branch.
/// </summary>
public sealed class CollaborationMergePreconditionsTests
{
    [Fact]
    public void A_product_cycle_in_the_other_commit_refuses_the_merge()
    {
        // Every traverser call invokes its third argument as the cycle handler with null arguments
        // and returns null, so each traversal reports a cycle.
        var cyclicTraverser = Proxy<IProductTraverser>((_, args) => { ((CycleHandler)args[2]!)(null!, null!); return null; });
        var validator = new ProductCyclicDependenciesValidator(cyclicTraverser);
        var notifications = new MergeInitializationNotificationsBuilder();

        validator.ExamineLocalCommit(Commit(), notifications);
        // The local commit holds no products, while the other holds one product whose every member
        // answers a fresh ModelId; the single expected error names the other branch.
        validator.ExamineOtherCommit(Commit(Proxy<IReadOnlyProduct>((_, _) => new ModelId(Guid.NewGuid()))), notifications);
        validator.ExamineCollectedInfo(notifications);

        Assert.True(notifications.Build().TryGetErrors(out var errors));
        Assert.Equal(1, errors.Count);
        Assert.Equal("Collaboration merge precondition in 'other' branch violated: cyclic dependency between products detected", errors[0]);
    }

    [Fact]
    public void A_deprecated_product_that_no_other_product_holds_lets_the_merge_go()
    {
        // Every traverser call only passes its first argument, the composition, to the pre-order
        // flow controller given as its second argument, and visits nothing else.
        var traverser = Proxy<IProductTraverser>((_, args) => { ((PreOrderTraverseFlowController)args[1]!)((IReadOnlyProductInstanceComposition)args[0]!); return null; });
        var validator = new DeprecatedProductAvailableInstancesValidator(traverser);
        var notifications = new MergeInitializationNotificationsBuilder();
        // The product reports Deprecated as true and answers every other member with a fresh
        // ModelId.
        var deprecated = Proxy<IReadOnlyProduct>((name, _) => name == "get_Deprecated" ? true : new ModelId(Guid.NewGuid()));

        validator.ExamineLocalCommit(Commit(deprecated), notifications);
        validator.ExamineOtherCommit(Commit(), notifications);
        validator.ExamineCollectedInfo(notifications);

        // Neither commit has a product that holds the deprecated one, so the builder is expected
        // to hold no errors.
        Assert.False(notifications.Build().TryGetErrors(out _));
    }

    /// <summary>
    /// Every member of the commit stub returns the same product list, whatever is asked.
    /// </summary>
    private static IRepositoryReadAccess Commit(params IReadOnlyProduct[] products) =>
        Proxy<IRepositoryReadAccess>((_, _) => (IReadOnlyList<IReadOnlyProduct>)products);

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
