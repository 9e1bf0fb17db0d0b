/*
 * Clipboard data for one table view mask inline: it passes TableViewMaskInline's type to the base
 * DTO and wraps one substring DTO.
 */
using System;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;

namespace Eldeza.TableView.Visualization.Serialization.Dto
{
    [Serializable]
    public sealed class TableViewMaskInlineDto : AtomicInlineDto
    {
        public TableViewMaskInlineDto()
            : base(typeof(TableViewMaskInline))
        {
        }

        public required ExpressionSubstringDto MaskSubstringDto { get; init; }
    }
}
