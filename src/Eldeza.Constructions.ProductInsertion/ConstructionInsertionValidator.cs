using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions.ProductInsertion;

/// <summary>
/// Insertion validation defers entirely to ConstructionInsertionRules.CanInsert, keeping cloning
/// and insertion checks in one place. The inserter hands its validators no insertion details, so the
/// rules are asked with none.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConstructionInsertionValidator :
    IProductInsertionValidator
{
    public bool CanAddProduct(
        IReadOnlyProduct destinationProduct,
        IReadOnlyProduct newProduct,
        [NotNullWhen(false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(newProduct);

        return ConstructionInsertionRules.CanInsert(
            destinationProduct,
            newProduct,
            InsertionDetails.Empty,
            out errorDescription);
    }
}
