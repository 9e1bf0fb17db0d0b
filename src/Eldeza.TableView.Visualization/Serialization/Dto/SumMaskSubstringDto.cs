/*
 * Sum substring data with no fields of its own; the summation kind is not stored.
 */
using System;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

namespace Eldeza.TableView.Visualization.Serialization.Dto
{
    [Serializable]
    public sealed class SumMaskSubstringDto : ExpressionSubstringDto
    {
    }
}
