/*
 * Orders CategorizedProduct values for sorting. Nulls come first, then products whose
 * RepositoryObjectId equals Empty, then all others. Within each non-null group, products are
 * ordered by Data through StringWithNumbersComparerHelper, ignoring case.
 */
using Eldeza.ProductCategorization.Data;
using Prisarix.Common.StringFormatUtils;
using System.Collections.Generic;

namespace Eldeza.CadTraceRouting.Common
{
    internal sealed class SystemProductsComparer : IComparer<CategorizedProduct>
    {
        public int Compare(CategorizedProduct? x, CategorizedProduct? y)
        {
            if (x is null)
            {
                // Two nulls are equal. For example, x null and y non-null gives -1, so x sorts
                // before y.
                return y is null ? 0 : -1;
            }

            if (y is null)
            {
                return 1;
            }

            if (x.RepositoryObjectId.Equals(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId.Empty))
            {
                return y.RepositoryObjectId.Equals(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId.Empty)
                    ? StringWithNumbersComparerHelper.Compare(x.Data, y.Data, System.StringComparison.OrdinalIgnoreCase)
                    : -1;
            }

            // Here x has a non-empty id, so a y with an empty id returns 1 and moves ahead. If
            // neither id is empty, the order falls back to the Data comparison.
            return y.RepositoryObjectId.Equals(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId.Empty) ? 1
                : StringWithNumbersComparerHelper.Compare(x.Data, y.Data, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
