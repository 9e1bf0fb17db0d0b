/*
 * Serializable substring DTO that holds a condition id DTO and an error flag, both init-only.
 */
namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

[Serializable]
public sealed class PropertyFilterExpressionSubstringDto : ExpressionSubstringDto
{
    public DtoExpressionConditionId ConditionId { get; init; }

    public bool HasError { get; init; }
}
