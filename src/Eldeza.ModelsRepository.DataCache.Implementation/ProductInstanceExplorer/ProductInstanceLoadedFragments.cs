/*
 * Holds the fragments gathered for a product instance as type and value pairs and hands each back
 * by its exact requested type.
 */
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

internal sealed class ProductInstanceLoadedFragments : IProductInstanceLoadedFragments
{
    private readonly ConstantList<(Type Type, object Value)> _fragments;

    public ProductInstanceLoadedFragments(ConstantList<(Type Type, object Value)> fragments)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(fragments.IsValid, nameof(fragments));
        _fragments = fragments;
    }

    public TData GetFragment<TData>()
        where TData : class
    {
        // Types are compared for equality, not assignability; with no match the default tuple has
        // a null value and the call throws, for example when asking for object while only an
        // interface type was stored.
        var existing = _fragments.FirstOrDefault(info => info.Type == typeof(TData));
        if (existing.Value != null)
        {
            return (TData)existing.Value;
        }

        throw new InvalidOperationException($"Requesting incorrect data type {typeof(TData)}");
    }
}
