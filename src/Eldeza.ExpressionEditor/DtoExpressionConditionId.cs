namespace Eldeza.ExpressionEditor;

/// <summary>
/// Serializable form of <see cref="ExpressionConditionId"/>.
/// </summary>
[Serializable]
public sealed class DtoExpressionConditionId
{
    public Guid Value { get; init; }
}
