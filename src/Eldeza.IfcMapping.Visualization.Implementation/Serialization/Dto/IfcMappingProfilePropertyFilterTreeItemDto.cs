/*
 * Clipboard DTO for a property filter tree item: the property identifier, a format string, the
 * condition DTOs and a nested instance filter DTO for referenced objects.
 */
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto;

#nullable disable

[System.Serializable]
public sealed class IfcMappingProfilePropertyFilterTreeItemDto : CustomClipboardDto
{
    public IfcMappingProfilePropertyFilterTreeItemDto()
        : base(typeof(IfcMappingProfilePropertyFilterTreeItem))
    { }

    public DtoDataValueFieldId PropertyId { get; init; }

    public string FormatString { get; init; }

    public List<IfcMappingPropertyFilterConditionDto> Conditions { get; init; }

    /// <summary>
    /// This is the only property with a public setter, so it can be assigned after the DTO is
    /// constructed.
    /// </summary>
    public IfcMappingProfileInstanceFilterTreeItemDto FilterByReferencedObject { get; set; }
}
