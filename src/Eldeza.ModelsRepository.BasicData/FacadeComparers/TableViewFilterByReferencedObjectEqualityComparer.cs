using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITableViewFilterByReferencedObject"/> facades by their family and their property values.
/// </summary>
public static class TableViewFilterByReferencedObjectEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITableViewFilterByReferencedObject x, ITableViewFilterByReferencedObject y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.FilterByPropertyId, y.FilterByPropertyId);
    }
}
