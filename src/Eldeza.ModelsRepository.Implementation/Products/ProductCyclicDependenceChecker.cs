/*
 * Rejects inserting a product into a destination when the inserted product, or anything nested in
 * it at any depth, is the destination itself, since the destination would then contain itself. The
 * check walks the inserted product in preorder with the injected traverser and stops at the first
 * match.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Implementation.Resources;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Products;

/// <summary>
/// Проверяет влияет ли добавление сборки или детали в спецификацию на её зацикливание.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductCyclicDependenceChecker : IProductInsertionValidator
{
    /// <summary>
    /// Used only to walk the inserted product and the instances nested in it.
    /// </summary>
    private readonly IProductTraverser _productTraverser;

    /// <summary>
    /// Создать <see cref="ProductCyclicDependenceChecker"/>
    /// </summary>
    /// <param name="productTraverser">Обход дерева сборки</param>
    public ProductCyclicDependenceChecker(IProductTraverser productTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));

        _productTraverser = productTraverser;
    }

    ///<inheritdoc cref="IProductInsertionValidator.CanAddProduct(IReadOnlyProduct, IReadOnlyProduct, out string)"/>
    public bool CanAddProduct(
        IReadOnlyProduct destinationProduct,
        IReadOnlyProduct newProduct,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(newProduct, nameof(newProduct));
        Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));

        // Set from inside the callback, which is the only way the walk reports a match back to
        // this method.
        var cycleDetected = false;
        _productTraverser.PreorderTraversal(
            newProduct,
            node =>
            {
                // Example: destination A and new product B that holds an instance of A; visiting
                // that instance matches here, so inserting B into A fails.
                if (node is IReadOnlyProductInstance instance
                    && destinationProduct.Equals(instance.Product))
                {
                    cycleDetected = true;
                    return PreOrderTraverseControlFlowStatement.BreakTraverse;
                }

                // Catches the root itself: the walk starts at newProduct, so adding a product into
                // itself fails at the first node.
                if (node is IReadOnlyProduct product && destinationProduct.Equals(product))
                {
                    cycleDetected = true;
                    return PreOrderTraverseControlFlowStatement.BreakTraverse;
                }

                return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
            });

        // A refusal gives the localized message and false; success gives null and true, as the
        // MaybeNullWhen(true) contract states.
        if (cycleDetected)
        {
            errorDescription = Strings.CyclicDependenceDetected;
            return false;
        }

        errorDescription = default;
        return true;
    }
}
