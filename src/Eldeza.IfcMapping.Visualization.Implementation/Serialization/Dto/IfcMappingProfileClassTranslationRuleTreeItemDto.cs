/*
 * Clipboard DTO for a class translation rule tree item, holding its name, its IFC object class,
 * nested instance filter DTOs and one instance translation rule DTO.
 */
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto;

#nullable disable

[System.Serializable]
public sealed class IfcMappingProfileClassTranslationRuleTreeItemDto : CustomClipboardDto
{
    /// <summary>
    /// Passes the tree item type to CustomClipboardDto, so the DTO records which item type it
    /// describes.
    /// </summary>
    public IfcMappingProfileClassTranslationRuleTreeItemDto()
        : base(typeof(IfcMappingProfileClassTranslationRuleTreeItem))
    { }

    public string Name { get; init; }

    public string IfcObjectClass { get; init; }

    public List<IfcMappingProfileInstanceFilterTreeItemDto> InstanceFilters { get; init; }

    public IfcMappingProfileInstanceTranslationRuleTreeItemDto InstanceTranslationRule { get; init; }
}
