/*
 * Serializable DTO for a property substring that carries only the DTO form of its indirect
 * instance field id.
 */
using System;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto;

[Serializable]
public sealed class IndirectFormulaPropertySubstringDto : ExpressionSubstringDto
{
    /// <summary>
    /// Stays null until set; FromDto throws DtoWasNotInitException if it is still null.
    /// </summary>
    public DtoIndirectInstanceFieldId DtoIndirectInstanceFieldId { get; init; } = null!;
}
