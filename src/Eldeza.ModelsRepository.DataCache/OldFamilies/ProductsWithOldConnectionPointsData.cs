/*
 * Holds a dictionary of products with old connection points, keyed by repository object id, and
 * rejects a null dictionary at construction.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataCache.OldFamilies
{
    public sealed class ProductsWithOldConnectionPointsData : IProductsWithOldConnectionPointsData
    {
        public ProductsWithOldConnectionPointsData(
            IReadOnlyDictionary<RepositoryObjectId, ProductWithOldConnectionPoints> productsWithOldConnectionPoints)
        {
            Guard.ThrowIf.Argument.IsNull(productsWithOldConnectionPoints);
            IncorrectProducts = productsWithOldConnectionPoints;
        }

        /// <summary>
        /// This is the same dictionary instance the constructor received, so any later change its
        /// owner makes to it shows through here.
        /// </summary>
        public IReadOnlyDictionary<RepositoryObjectId, ProductWithOldConnectionPoints> IncorrectProducts { get; }
    }
}
