/*
 * Abstract serializable base for substring DTOs, holding the full name of the value type.
 */
namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

[Serializable]
public abstract class ExpressionSubstringDto
{
    public string ValueTypeFullName { get; init; }
}
