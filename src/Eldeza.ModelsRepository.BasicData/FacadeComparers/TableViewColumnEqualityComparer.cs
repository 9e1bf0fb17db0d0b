using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITableViewColumnInfo"/> facades by their property values.
/// </summary>
public static class TableViewColumnEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades hold equal values.
    /// </summary>
    public static bool Equals(ITableViewColumnInfo x, ITableViewColumnInfo y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return Equals(x.ColumnWidth, y.ColumnWidth) &&
               Equals(x.DisplayMode, y.DisplayMode) &&
               Equals(x.Index, y.Index);
    }
}
