/*
 * Finds the product instance composition that owns a family, choosing the lookup by the family
 * id's context.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Families
{
    public static class ReadAccessExtensions
    {
        /// <summary>
        /// Tries to find owning <see cref="Products.IProductInstanceComposition"/> for the family.
        /// </summary>
        /// <returns><see langword="true"/> if owner is found, <see langword="false"/> otherwise</returns>
        public static bool TryGetProductInstanceCompositionOwningFamily(this IRepositoryReadConnection connection,
            FamilyId changedFamilyId,
            [NotNullWhen(true)] out IReadOnlyProductInstanceComposition? productInstanceComposition,
            ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        {
            ThrowIf.Argument.IsNull(connection, nameof(connection));

            // A family id with an empty context belongs directly to a product. That product is
            // found by the id's model id and returned as the composition, subject to the access
            // strategy.
            if (changedFamilyId.IsContextEmpty)
            {
                if (connection.TryGetProduct(changedFamilyId.ModelId, out var product, objectAccessStrategy))
                {
                    productInstanceComposition = product;
                    return true;
                }

                productInstanceComposition = null;
                return false;
            }

            // Otherwise the owner is the composition at the id's bottom instance id, which is
            // converted to an untyped id before the lookup.
            return connection.TryGetProductInstanceComposition(changedFamilyId.GetBottomInstanceId().AsUntyped(), out productInstanceComposition,
                objectAccessStrategy);
        }
    }
}
