/*
 * Clipboard DTO for a family translation rule tree item: the family facade identifier plus the
 * property translation rule DTOs to recreate under it.
 */
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto;

#nullable disable

[System.Serializable]
public sealed class IfcMappingProfileFamilyTranslationRuleTreeItemDto : CustomClipboardDto
{
    public IfcMappingProfileFamilyTranslationRuleTreeItemDto()
        : base(typeof(IfcMappingProfileFamilyTranslationRuleTreeItem))
    { }

    public string FamilyFacadeId { get; init; }

    public List<IfcMappingProfilePropertyTranslationRuleTreeItemDto> PropertyTranslationRules { get; init; }
}
