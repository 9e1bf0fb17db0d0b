using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// Column value.
/// </summary>
public sealed class ColumnValue
{
    /// <summary>
    /// Creates new <see cref="ColumnValue"/>.
    /// </summary>
    [Localizable(false)]
    public ColumnValue(string value, InstanceId columnId)
    {
        // A null value is rejected; an empty string is accepted.
        Guard.ThrowIf.Argument.IsNull(value);

        Value = value;
        ColumnId = columnId;
    }

    /// <summary>
    /// Gets the column's value.
    /// </summary>
    public string Value { get; }

    /// <summary>
    /// Gets the column's identifier.
    /// </summary>
    public InstanceId ColumnId { get; }
}
