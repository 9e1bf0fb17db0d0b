/*
 * Display row for one transaction, holding its description text and its atomic change count.
 */
namespace Eldeza.Collaboration.Visualization;

public struct TransactionRepresentation
{
    private string _description;

    public string Description
    {
        get => _description;
        set
        {
            // Only assignment checks for null, so a default instance still holds a null
            // description.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _description = value;
        }
    }

    public int AtomicChangesCount { get; set; }
}
