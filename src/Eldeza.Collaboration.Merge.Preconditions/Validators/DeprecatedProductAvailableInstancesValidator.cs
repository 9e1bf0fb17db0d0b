/*
 * Reports an error for a commit when a product that is not deprecated reaches a deprecated product
 * during a preorder walk of its composition. Each commit is checked on its own as it is examined,
 * so the cross-commit steps do nothing. All walks within a commit share one visited set, which
 * lets later roots skip subtrees already walked. At most one error is added per commit.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Collaboration.Merge.Preconditions.Validators;

internal sealed class DeprecatedProductAvailableInstancesValidator : MergePreconditionValidatorBase
{
    private readonly IProductTraverser _productTraverser;

    public DeprecatedProductAvailableInstancesValidator(IProductTraverser productTraverser)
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
        // Shared across all roots in this commit. A product is added only after the deprecated
        // check passes, so deprecated products never enter this set.
        var traversedProducts = new HashSet<ModelId>();

        foreach (var product in readAccess.GetProducts(ObjectAccessStrategy.Any)
                     .ToReadOnly())
        {
            // Deprecated roots and roots already reached from an earlier root are skipped. For the
            // rest, the walk decides.
            if (product.Deprecated || traversedProducts.Contains(product.ProductId) || !ViolationFound(product, traversedProducts))
                continue;

            var precondition = isLocal
                ? Resources.Strings.InLocalBranch
                : Resources.Strings.InOtherBranch;

            var description =
                Resources.Strings.PreconditionViolationDescriptionDeprecatedProductAvailableInstances;

            var message = Resources.Strings.MergePreconditionFailed(precondition, description);

            notificationsBuilder.AddError(message);
            // The first violation ends the scan, so a commit yields at most one error no matter
            // how many products break the rule.
            break;
        }
    }

    private bool ViolationFound(IReadOnlyProduct product, HashSet<ModelId> traversedProducts)
    {
        var detected = false;

        _productTraverser.PreorderTraversal(product,
            composition =>
            {
                var prd = composition.GetProduct();

                // This check runs before the visited set is updated. Deprecated roots are skipped by
                // the caller, so a deprecated product found here lies below one that is not deprecated.
                if (prd.Deprecated)
                {
                    detected = true;
                    return PreOrderTraverseControlFlowStatement.BreakTraverse;
                }

                // Add returns false for a product walked earlier, from this root or a previous
                // one. Its subtree is then skipped rather than walked again.
                return !traversedProducts.Add(prd.ProductId)
                    ? PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes
                    : PreOrderTraverseControlFlowStatement.VisitNestedNodes;
            });

        return detected;
    }
}
