/*
 * Clipboard DTO for a family filter tree item; it keeps its condition and location settings as
 * integers and the location level as an unsigned integer.
 */
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto;

#nullable disable

[System.Serializable]
public sealed class IfcMappingProfileFamilyFilterTreeItemDto : CustomClipboardDto
{
    public IfcMappingProfileFamilyFilterTreeItemDto()
        : base(typeof(IfcMappingProfileFamilyFilterTreeItem))
    { }

    public string FamilyFacadeId { get; init; }

    public int FilterByFamilyCondition { get; init; }

    public int FamilyLocation { get; init; }

    public uint FamilyLocationLevel { get; init; }

    public int AbsenceFamilyLocation { get; init; }

    /// <summary>
    /// A property filter DTO can hold an instance filter DTO, which holds family filter DTOs, so
    /// these types nest recursively.
    /// </summary>
    public List<IfcMappingProfilePropertyFilterTreeItemDto> PropertyFilters { get; init; }
}
