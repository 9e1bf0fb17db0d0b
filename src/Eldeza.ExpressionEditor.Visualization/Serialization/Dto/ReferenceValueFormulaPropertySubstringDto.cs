/*
 * Internal serializable substring DTO that identifies a field through a
 * DtoNestedFamilyFieldIdentifier, set once at initialization.
 */
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

[Serializable]
internal sealed class ReferenceValueFormulaPropertySubstringDto : ExpressionSubstringDto
{
    public DtoNestedFamilyFieldIdentifier FieldIdentifier { get; init; }
}
