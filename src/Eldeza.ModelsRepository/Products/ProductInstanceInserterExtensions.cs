using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// The form of <see cref="IProductInstanceInserter.TryAddProductInstance" /> that Eldeza.Editor.Basic.Reactors's repeat along axis handler and
/// Eldeza.Editor.Pipe.Reactors's linear segment creator call, with the insertion's details.
/// </summary>
public static class ProductInstanceInserterExtensions
{
    /// <summary>
    /// Inserts as <see cref="IProductInstanceInserter.TryAddProductInstance" /> does: the inserter's validators and
    /// hooks take no details; the modifiers that read them (<see cref="IInsertedProductInstanceModifier" />) are run by
    /// the insert command's handler, not by these callers.
    /// </summary>
    public static bool TryAddProductInstance(this IProductInstanceInserter inserter, IProduct destinationProduct,
        IProduct instantiatedProduct, IProductView productView, InsertionDetails details,
        [MaybeNullWhen(false)] out IProductInstance productInstance, [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(inserter);
        Guard.ThrowIf.Argument.IsNull(details);

        return inserter.TryAddProductInstance(destinationProduct, instantiatedProduct, productView, out productInstance,
            out errorDescription);
    }
}
