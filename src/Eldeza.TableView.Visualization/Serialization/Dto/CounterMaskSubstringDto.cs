/*
 * Counter substring data: the counter's instance id and a nullable flag marking the mask's global
 * counter, which the converter rejects when absent.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.TableView.Visualization.Serialization.Dto
{
    [Serializable]
    public sealed class CounterMaskSubstringDto : ExpressionSubstringDto
    {
        public required DtoInstanceId CounterId { get; init; }
        public required bool? IsGlobal { get; init; } = null;
    }
}
