namespace Eldeza.ExpressionEditor;

/// <summary>
/// Identifier of one condition of a filter expression edited in the expression editor; the
/// expression's format string refers to its conditions through these ids.
/// </summary>
public readonly record struct ExpressionConditionId(Guid Value)
{
    /// <summary>
    /// The id of no condition, given to a pasted condition the editor does not know.
    /// </summary>
    public static readonly ExpressionConditionId Empty = new(Guid.Empty);

    /// <summary>
    /// A new id, distinct from every other.
    /// </summary>
    public static ExpressionConditionId NewId() => new(Guid.NewGuid());
}
