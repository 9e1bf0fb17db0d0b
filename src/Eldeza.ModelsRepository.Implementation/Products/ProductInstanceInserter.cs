/*
 * Inserts an instance of one product into another once every registered validator has approved it,
 * then passes the new instance to every registered hook. Validators and hooks arrive as injected
 * lists and run in list order. The validators see read-only views of both products. The hooks get
 * the writable destination, the created instance and the view passed by the caller.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Products;

/// <inheritdoc/>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductInstanceInserter : IProductInstanceInserter
{
    /// <summary>
    /// An empty list lets every insertion through.
    /// </summary>
    private readonly IReadOnlyList<IProductInsertionValidator> _insertionValidators;
    private readonly IReadOnlyList<IProductInsertionHook> _insertionHooks;

    public ProductInstanceInserter(
        IReadOnlyList<IProductInsertionValidator> insertionValidators,
        IReadOnlyList<IProductInsertionHook> insertionHooks)
    {
        Guard.ThrowIf.Argument.IsNull(insertionHooks, nameof(insertionHooks));
        Guard.ThrowIf.Argument.IsNull(insertionValidators, nameof(insertionValidators));

        _insertionValidators = insertionValidators;
        _insertionHooks = insertionHooks;
    }

    ///<inheritdoc cref="IProductInstanceInserter.TryAddProductInstance(IProduct, IProduct, IProductView, out IProductInstance, out string)"/>
    public bool TryAddProductInstance(
        IProduct destinationProduct,
        IProduct instantiatedProduct,
        IProductView productView,
        [MaybeNullWhen(false)] out IProductInstance productInstance,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(productView, nameof(productView));
        Guard.ThrowIf.Argument.IsNull(instantiatedProduct, nameof(instantiatedProduct));
        Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));

        // The first validator that refuses stops the loop: its message is returned as is, no
        // instance is created and no hook runs.
        foreach (var insertionValidator in _insertionValidators)
        {
            if (!insertionValidator.CanAddProduct(destinationProduct.AsReadOnly(), instantiatedProduct.AsReadOnly(),
                    out errorDescription))
            {
                productInstance = default;
                return false;
            }
        }

        // Created only after all validators have passed, so a refusal never reaches this call.
        productInstance = destinationProduct.NewProductInstance(instantiatedProduct);
        // Hooks run after the instance exists, so each one can read it; if a hook throws, the
        // later hooks are skipped and the exception propagates with the instance already created.
        HandleInsertedProductInstance(destinationProduct, productInstance, productView);
        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Runs the hooks in list order on the instance just created.
    /// </summary>
    private void HandleInsertedProductInstance(IProduct destinationProduct, IProductInstance instantiatedProductInstance, IProductView productView)
    {
        foreach (var insertionHook in _insertionHooks)
        {
            insertionHook.OnProductAdding(destinationProduct, instantiatedProductInstance, productView);
        }
    }
}
