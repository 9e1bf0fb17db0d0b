using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Finds nested product instances of a product or of a product instance by their ids.
/// </summary>
public static class ProductInstanceCompositionNavigation
{
    /// <summary>
    /// Finds the direct nested instance whose data object id is <paramref name="dataObjectId"/>.
    /// </summary>
    public static bool TryGetDirectNestedInstance(
        this IReadOnlyProductInstanceComposition composition,
        RepositoryObjectId dataObjectId,
        [MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
    {
        Guard.ThrowIf.Argument.IsNull(composition);
        foreach (IReadOnlyProductInstance nestedInstance in composition.NestedInstances)
        {
            if (nestedInstance.Id.DataObjectId.Equals(dataObjectId))
            {
                instance = nestedInstance;
                return true;
            }
        }

        instance = null;
        return false;
    }

    /// <summary>
    /// Finds the instance <paramref name="instanceId"/> anywhere in the product's structure: each
    /// step of the id's context path must be a direct nested instance of the previous one, and the
    /// instance itself a direct nested instance of the last step.
    /// </summary>
    public static bool TryGetNestedInstance(
        this IReadOnlyProduct product,
        ProductInstanceId instanceId,
        [MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        instance = null;
        if (!instanceId.IsValid)
        {
            return false;
        }

        IReadOnlyProductInstanceComposition composition = product;
        if (!instanceId.IsContextEmpty)
        {
            foreach (RepositoryObjectId id in instanceId.ContextId.RootPathId.Forward())
            {
                if (!composition.TryGetDirectNestedInstance(id, out IReadOnlyProductInstance? step))
                {
                    return false;
                }

                composition = step;
            }
        }

        return composition.TryGetDirectNestedInstance(instanceId.DataObjectId, out instance);
    }

    /// <summary>
    /// Finds the instance <paramref name="instanceId"/> nested in the top instance: the id's context path starts at the
    /// top instance, each further step must be a direct nested instance of the previous one, and the instance itself a
    /// direct nested instance of the last step.
    /// </summary>
    public static bool TryGetNestedInstance(
        this IReadOnlyProductInstance topInstance,
        ProductInstanceId instanceId,
        [MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
    {
        Guard.ThrowIf.Argument.IsNull(topInstance);
        instance = null;
        if (!instanceId.IsValid || instanceId.IsContextEmpty)
        {
            return false;
        }

        IReadOnlyProductInstanceComposition? composition = null;
        foreach (RepositoryObjectId id in instanceId.ContextId.RootPathId.Forward())
        {
            if (composition is null)
            {
                if (!id.Equals(topInstance.Id.DataObjectId))
                {
                    return false;
                }

                composition = topInstance;
                continue;
            }

            if (!composition.TryGetDirectNestedInstance(id, out IReadOnlyProductInstance? step))
            {
                return false;
            }

            composition = step;
        }

        return composition is not null && composition.TryGetDirectNestedInstance(instanceId.DataObjectId, out instance);
    }
}
