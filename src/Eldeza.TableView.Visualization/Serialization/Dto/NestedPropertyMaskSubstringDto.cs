/*
 * Nested property substring data: one required nested family field identifier, which its converter
 * rejects when null on read.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

namespace Eldeza.TableView.Visualization.Serialization.Dto
{
    [Serializable]
    public sealed class NestedPropertyMaskSubstringDto : ExpressionSubstringDto
    {
        public required DtoNestedFamilyFieldIdentifier NestedFamilyFieldIdentifier { get; init; }
    }
}
