/*
 * Newline substring data, with no fields beyond those inherited from ExpressionSubstringDto.
 */
using System;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

namespace Eldeza.TableView.Visualization.Serialization.Dto
{
    [Serializable]
    public sealed class NewLineMaskSubstringDto : ExpressionSubstringDto
    {
    }
}
