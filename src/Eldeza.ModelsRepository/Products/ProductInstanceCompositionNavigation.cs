using System;
using System.Collections.Generic;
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
        return TryGetDirectNestedInstance(composition.NestedInstances, dataObjectId, nested => nested.Id.DataObjectId, out instance);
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

        return instanceId.IsContextEmpty
            ? product.TryGetDirectNestedInstance(instanceId.DataObjectId, out instance)
            : TryGetNestedInstance<IReadOnlyProductInstanceComposition, IReadOnlyProductInstance>(product, instanceId.ContextId.RootPathId.Forward(),
                instanceId.DataObjectId, composition => composition.NestedInstances, nested => nested.Id.DataObjectId, out instance);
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
        if (!instanceId.IsValid || instanceId.IsContextEmpty
            || !instanceId.ContextId.RootPathId.First().Equals(topInstance.Id.DataObjectId))
        {
            return false;
        }

        return TryGetNestedInstance(topInstance, instanceId.ContextId.RootPathId.Forward().Skip(1), instanceId.DataObjectId,
            composition => composition.NestedInstances, nested => nested.Id.DataObjectId, out instance);
    }

    /// <summary>
    /// Finds the instance <paramref name="instanceId"/> nested in the top instance, to be changed: the id's context path
    /// starts at the top instance, each further step must be a direct nested instance of the previous one, and the
    /// instance itself a direct nested instance of the last step.
    /// </summary>
    public static bool TryGetNestedInstance(
        this IProductInstance topInstance,
        ProductInstanceId instanceId,
        [MaybeNullWhen(false)] out IProductInstance instance)
    {
        Guard.ThrowIf.Argument.IsNull(topInstance);
        instance = null;
        if (!instanceId.IsValid || instanceId.IsContextEmpty
            || !instanceId.ContextId.RootPathId.First().Equals(topInstance.Id.DataObjectId))
        {
            return false;
        }

        return TryGetNestedInstance(topInstance, instanceId.ContextId.RootPathId.Forward().Skip(1), instanceId.DataObjectId,
            composition => composition.NestedInstances, nested => nested.Id.DataObjectId, out instance);
    }

    /// <summary>
    /// Walks <paramref name="path"/> from <paramref name="composition"/>: each step must be a direct nested instance of the
    /// previous one, and the instance <paramref name="dataObjectId"/> a direct nested instance of the last step.
    /// </summary>
    private static bool TryGetNestedInstance<TComposition, TInstance>(
        TComposition composition,
        ContextPath.ForwardIterator path,
        RepositoryObjectId dataObjectId,
        Func<TComposition, IEnumerable<TInstance>> nestedInstancesOf,
        Func<TInstance, RepositoryObjectId> dataObjectIdOf,
        [MaybeNullWhen(false)] out TInstance instance)
        where TInstance : class, TComposition
    {
        foreach (RepositoryObjectId id in path)
        {
            if (!TryGetDirectNestedInstance(nestedInstancesOf(composition), id, dataObjectIdOf, out TInstance? step))
            {
                instance = null;
                return false;
            }

            composition = step;
        }

        return TryGetDirectNestedInstance(nestedInstancesOf(composition), dataObjectId, dataObjectIdOf, out instance);
    }

    /// <summary>
    /// Finds among <paramref name="nestedInstances"/> the one whose data object id is <paramref name="dataObjectId"/>.
    /// </summary>
    private static bool TryGetDirectNestedInstance<TInstance>(
        IEnumerable<TInstance> nestedInstances,
        RepositoryObjectId dataObjectId,
        Func<TInstance, RepositoryObjectId> dataObjectIdOf,
        [MaybeNullWhen(false)] out TInstance instance)
        where TInstance : class
    {
        foreach (TInstance nestedInstance in nestedInstances)
        {
            if (dataObjectIdOf(nestedInstance).Equals(dataObjectId))
            {
                instance = nestedInstance;
                return true;
            }
        }

        instance = null;
        return false;
    }
}
