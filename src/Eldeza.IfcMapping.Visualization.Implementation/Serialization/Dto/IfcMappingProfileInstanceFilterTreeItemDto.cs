/*
 * Clipboard DTO for an instance filter tree item, carrying its filter name and the family filter
 * DTOs beneath it.
 */
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto;

#nullable disable

[System.Serializable]
public sealed class IfcMappingProfileInstanceFilterTreeItemDto : CustomClipboardDto
{
    public IfcMappingProfileInstanceFilterTreeItemDto()
        : base(typeof(IfcMappingProfileInstanceFilterTreeItem))
    { }

    public string FilterName { get; init; }

    /// <summary>
    /// This stays null when the object initializer does not set it.
    /// </summary>
    public List<IfcMappingProfileFamilyFilterTreeItemDto> FamilyFilters { get; init; }
}
