using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IProductInstanceUserDefinedLayer"/> facades by their family and their property values.
/// </summary>
public static class ProductInstanceUserDefinedLayerEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IProductInstanceUserDefinedLayer x, IProductInstanceUserDefinedLayer y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.ProductInstanceId, y.ProductInstanceId) &&
               Equals(x.LayerName, y.LayerName);
    }
}
