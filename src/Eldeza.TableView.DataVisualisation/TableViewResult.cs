/*
 * Holds either a value with status Available, or no value with some other status. The private
 * constructor leaves the two factories as the only way to create one, and TryGetValue reports
 * whether a value is stored.
 */
namespace Eldeza.TableView.DataVisualisation;

public sealed class TableViewResult<T>
    where T : class
{
    private readonly T? _value;

    private TableViewResult(TableViewStatus status, T? value)
    {
        Status = status;
        _value = value;
    }

    public static TableViewResult<T> Available(T value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        return new TableViewResult<T>(TableViewStatus.Available, value);
    }

    public static TableViewResult<T> Unavailable(TableViewStatus status)
    {
        Guard.ThrowIf.Precondition.Failed(status != TableViewStatus.Available,
            "Unavailable table view result requires a status other than Available.");

        return new TableViewResult<T>(status, null);
    }

    public TableViewStatus Status { get; }

    public bool TryGetValue([System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out T value)
    {
        value = _value;

        // This null test stands in for a status check, since only Available stores a non-null
        // value.
        return value is not null;
    }
}
