/*
 * Compares two cyclic-dependency data objects by names only: the parent name and the set of
 * dependency names.
 */
using System;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies;

internal static class ProductCyclicDependenciesDataExtensions
{
    public static bool HasSameNamesAs(this IProductCyclicDependenciesData data, 
        IProductCyclicDependenciesData other)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        Guard.ThrowIf.Argument.IsNull(other);
        // Parent names compare ordinally, so case matters. The sets compare regardless of order,
        // e.g. {A,B} equals {B,A}.
        return string.Equals(data.ParentProductName, other.ParentProductName, StringComparison.Ordinal) &&
               data.DependencyProductNames.SetEquals(other.DependencyProductNames);
    }
}
