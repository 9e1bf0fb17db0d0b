using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IIfcImportedProductReference"/> facades by their family and their property values.
/// </summary>
public static class IfcComponentReferenceEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IIfcImportedProductReference x, IIfcImportedProductReference y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return
               Equals(x.ImportedComponentIfcGlobalId, y.ImportedComponentIfcGlobalId) &&
               Equals(x.ProductId, y.ProductId);
    }
}
