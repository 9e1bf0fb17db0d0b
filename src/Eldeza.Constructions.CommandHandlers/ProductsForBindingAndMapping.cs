using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// Reads the host product that objects are bound and mapped in, for the binding and mapping handlers.
/// </summary>
internal static class ProductsForBindingAndMapping
{
    /// <summary>
    /// The host product when it can be read and is no construction (a construction product is no binding host);
    /// otherwise the one message saying why.
    /// </summary>
    internal static bool TryRead(IRepositoryReadAccess readAccess, ModelId hostProductId, [NotNullWhen(true)] out IReadOnlyProduct? hostProduct,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        errorMessages = null;
        if (!readAccess.TryGetProduct(hostProductId, out hostProduct))
        {
            errorMessages = [Strings.CannotAccessHostProduct];
            return false;
        }

        if (ConstructionProducts.IsConstruction(hostProduct))
        {
            hostProduct = null;
            errorMessages = [Strings.BindingAndMappingNotApplicableToConstruction];
            return false;
        }

        return true;
    }
}
