/*
 * Clipboard data shapes for a family filter and its property filters; each names, through the base
 * constructor, the tree item type it maps to. The numeric settings are stored as plain int or uint
 * values. The shapes nest recursively: an instance filter holds family filters, which hold
 * property filters, and a property filter may hold an instance filter again through
 * FilterByReferencedObject.
 */
using System;
using System.Collections.Generic;
using Eldeza.Clipboard.Dto;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto;

[Serializable]
public sealed class FamilyFilterTreeItemDto : CustomClipboardDto
{
    public FamilyFilterTreeItemDto() : base(typeof(FamilyFilterTreeItem))
    {
    }

    public string FacadeId
    {
        get; init;
    }

    public int FilterByFamilyCondition
    {
        get; init;
    }

    public int FamilyLocation
    {
        get; init;
    }

    public uint FamilyLocationLevel
    {
        get; init;
    }

    public int AbsenceFamilyLocation
    {
        get; init;
    }

    public int FilterRequirement
    {
        get; init;
    }

    /// <summary>
    /// The constructor does not set this, so this list and the other init-only references stay null
    /// unless an object initializer assigns them.
    /// </summary>
    public List<PropertyFilterTreeItemDto> PropertyFilters
    {
        get; init;
    }
}

[Serializable]
public sealed class PropertyFilterTreeItemDto : CustomClipboardDto
{
    public PropertyFilterTreeItemDto() : base(typeof(PropertyFilterTreeItem))
    {
    }

    public DtoDataValueFieldId PropertyId
    {
        get; init;
    }

    public string FormatString
    {
        get; init;
    }

    public List<PropertyFilterConditionDto> Conditions
    {
        get; init;
    }

    public InstanceFilterTreeItemDto? FilterByReferencedObject
    {
        get; set;
    }
}
