/*
 * Serializable substring DTO carrying a single required piece of text.
 */
using System;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

namespace Eldeza.TableView.Visualization.Serialization.Dto
{
    [Serializable]
    public sealed class TextMaskSubstringDto : ExpressionSubstringDto
    {
        public required string Text { get; init; }
    }
}
