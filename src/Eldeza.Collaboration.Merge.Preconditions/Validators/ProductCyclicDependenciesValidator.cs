/*
 * Reports an error for a commit whose product compositions contain a cycle, found by a preorder
 * walk from each product not yet reached. The traverser signals a cycle through the second
 * callback. Walks skip deprecated products with everything under them, and any product already
 * walked within the same commit. The check runs per commit as it is examined, nothing is kept
 * between calls, and at most one error is added per commit.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Collaboration.Merge.Preconditions.Validators;

internal sealed class ProductCyclicDependenciesValidator : MergePreconditionValidatorBase
{
    private readonly IProductTraverser _productTraverser;

    public ProductCyclicDependenciesValidator(IProductTraverser productTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));
        _productTraverser = productTraverser;
    }

    protected override void ExamineLocalCommitImpl(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Validate(readAccess, notificationsBuilder, true);
    }

    protected override void ExamineOtherCommitImpl(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Validate(readAccess, notificationsBuilder, false);
    }

    protected override void
        ExamineCollectedInfoImpl(MergeInitializationNotificationsBuilder notificationsBuilder)
    {
    }

    protected override void DropCollectedInfoImpl()
    {
    }

    private void Validate(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder, bool isLocal)
    {
        var traversedProducts = new HashSet<ModelId>();

        foreach (var product in readAccess.GetProducts(ObjectAccessStrategy.Any)
                     .ToReadOnly())
        {
            // A product already reached from an earlier root needs no walk of its own, since its
            // subtree was already covered.
            if (traversedProducts.Contains(product.ProductId) || !CycleDetected(product, traversedProducts))
                continue;

            var precondition = isLocal
                ? Resources.Strings.InLocalBranch
                : Resources.Strings.InOtherBranch;

            var description =
                Resources.Strings.PreconditionViolationDescriptionProductCyclicDependency;

            var message = Resources.Strings.MergePreconditionFailed(precondition, description);

            notificationsBuilder.AddError(message);
            // Stops after the first cycle, so a commit yields one error at most.
            break;
        }
    }

    private bool CycleDetected(IReadOnlyProduct product, HashSet<ModelId> traversedProducts)
    {
        var detected = false;

        _productTraverser.PreorderTraversal(product,
            composition =>
            {
                // Once the cycle callback has fired, the next visit ends the walk.
                if (detected) return PreOrderTraverseControlFlowStatement.BreakTraverse;

                var prd = composition.GetProduct();

                // Deprecated products are neither added to the set nor descended into.
                if (prd.Deprecated)
                    return PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes;

                // A product seen before, in this walk or an earlier one, is not descended into
                // again.
                return !traversedProducts.Add(prd.ProductId)
                    ? PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes
                    : PreOrderTraverseControlFlowStatement.VisitNestedNodes;
            }, (_, _) => { detected = true; });

        return detected;
    }
}
