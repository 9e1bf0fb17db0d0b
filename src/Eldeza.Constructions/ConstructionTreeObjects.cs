/*
 * Reads construction bindings: which construction an instance is bound to through its
 * IConstructionBinding transient family, and which instance along an object's context path owns
 * such a binding. TryFindBoundOwner walks the path from the host product, descending one direct
 * nested instance per step, and stops at the first bound owner it finds.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions;

public static class ConstructionTreeObjects
{
    public static bool TryGetConstructionFromBinding(IReadOnlyProductInstance instance, out ProductInstanceId constructionId)
    {
        ThrowIf.Argument.IsNull(instance);
        // The binding family is read even when it is not attached, and the instance counts as
        // bound only when the stored id is valid.
        constructionId = instance.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().Facade().ConstructionId;
        return constructionId.IsValid;
    }

    public static bool IsBoundTo(IReadOnlyProductInstance instance, ProductInstanceId constructionId)
    {
        ThrowIf.Argument.IsNull(instance);
        // An unbound instance never matches, not even when Empty is passed as the id.
        return TryGetConstructionFromBinding(instance, out ProductInstanceId boundConstructionId) && boundConstructionId == constructionId;
    }

    public static bool TryFindBoundOwner(
        IReadOnlyProduct hostProduct,
        ProductInstanceId objectId,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IReadOnlyProductInstance boundOwner,
        out ProductInstanceId ownerConstructionId)
    {
        ThrowIf.Argument.IsNull(hostProduct);
        boundOwner = null;
        ownerConstructionId = ProductInstanceId.Empty;
        // Each element of the object's root context path names a direct nested instance of the
        // current composition.
        ContextPath path = objectId.ContextId.RootPathId;
        IReadOnlyProductInstanceComposition currentComposition = hostProduct;
        // Example: with path a, b, the loop looks up a in the host; if a is bound and its product
        // has no root construction, a is the owner, otherwise it descends into a and looks up b.
        for (int i = 0; i < path.Length; i++)
        {
            if (!currentComposition.TryGetDirectNestedInstance(path.At(i), out IReadOnlyProductInstance? instance))
                return false;

            IReadOnlyProduct instanceProduct = instance.Product;
            if (instanceProduct.ContainsPredefinedFamilies<IConstruction>())
                return false; // Construction objects do not use binding family and are ignored.

            // A bound instance whose product itself has a root construction is not taken as the
            // owner, and the walk continues inside it.
            if (TryGetConstructionFromBinding(instance, out ProductInstanceId constructionId) &&
                !ConstructionNavigation.TryGetRootConstruction(instanceProduct, out _))
            {
                boundOwner = instance;
                ownerConstructionId = constructionId;
                return true;
            }
			currentComposition = instance;
		}
        // Reaching the end of the path without an owner returns false with a null owner and an
        // Empty id.
        return false;
    }
}
