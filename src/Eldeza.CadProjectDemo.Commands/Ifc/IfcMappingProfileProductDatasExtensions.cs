using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.ModelsRepository.DataCache;

using NaturalSort.Extension;

using Prisarix.Common;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal static class IfcMappingProfileProductDatasExtensions
{
    /// <summary>
    /// Default comparer for product name sorting case insensitive with digits and non-digits supported
    /// </summary>
    private static readonly NaturalSortComparer ProfileNameSorter =
        new (StringComparison.OrdinalIgnoreCase);

    public static IEnumerable<IfcMappingProfileProductData> SortByProductName(
        this IEnumerable<IfcMappingProfileProductData> products)
    {
        Guard.ThrowIf.Argument.IsNull(products);

        return products.OrderBy(profile => profile.ProductName, ProfileNameSorter);
    }
}
