using Prisarix.Common.Guard;
namespace Eldeza.ExpressionEditor;

/// <summary>
/// Converts condition ids to and from their serializable form.
/// </summary>
public static class ExpressionConditionIdDtoConverter
{
    public static DtoExpressionConditionId ToDto(ExpressionConditionId conditionId) => new() { Value = conditionId.Value };

    public static ExpressionConditionId FromDto(DtoExpressionConditionId dto)
    {
        Guard.ThrowIf.Argument.IsNull(dto);
        return new ExpressionConditionId(dto.Value);
    }
}
