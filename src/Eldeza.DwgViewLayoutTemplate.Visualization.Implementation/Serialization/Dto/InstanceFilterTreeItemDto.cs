/*
 * Clipboard shape for an instance filter: its name plus the family filter shapes beneath it,
 * making it the outermost level of the nested filter data.
 */
using System;
using System.Collections.Generic;
using Eldeza.Clipboard.Dto;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto;

[Serializable]
public sealed class InstanceFilterTreeItemDto : CustomClipboardDto
{
    public InstanceFilterTreeItemDto() : base(typeof(InstanceFilterTreeItem))
    {
    }
    public string FilterName
    {
        get; init;
    }

    public List<FamilyFilterTreeItemDto> FamilyFilters
    {
        get; init;
    }
}
