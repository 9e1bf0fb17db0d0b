using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions.ProductInsertion;

/// <summary>
/// Insertion validation defers entirely to ConstructionInsertionRules.CanInsert, keeping cloning
/// and insertion checks in one place.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConstructionInsertionValidator :
    IProductInsertionValidator
{
    public bool CanAddProduct(
        IReadOnlyProduct destinationProduct,
        IReadOnlyProduct newProduct,
        InsertionDetails details,
        [NotNullWhen(false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(newProduct);
        Guard.ThrowIf.Argument.IsNull(details);

        return ConstructionInsertionRules.CanInsert(
            destinationProduct,
            newProduct,
            details,
            out errorDescription);
    }
}
