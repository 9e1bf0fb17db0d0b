/*
 * Clipboard DTO for an instance translation rule tree item; its only data is the list of family
 * translation rule DTOs, and each of those carries its own property translation rules.
 */
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto;

#nullable disable

[System.Serializable]
public sealed class IfcMappingProfileInstanceTranslationRuleTreeItemDto : CustomClipboardDto
{
    public IfcMappingProfileInstanceTranslationRuleTreeItemDto()
        : base(typeof(IfcMappingProfileInstanceTranslationRuleTreeItem))
    { }

    public List<IfcMappingProfileFamilyTranslationRuleTreeItemDto> FamilyTranslationRules { get; init; }
}
