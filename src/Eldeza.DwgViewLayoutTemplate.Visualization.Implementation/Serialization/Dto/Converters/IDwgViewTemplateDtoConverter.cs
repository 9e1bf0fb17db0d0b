/*
 * Converts filter tree items to DTOs and back. There are three levels: instance filter, family
 * filter and property filter. Each Try method takes the current family facade data and the parent
 * node to attach to. It returns false when no item can be built, and its out value may then be
 * null.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.FamiliesExplorer.Interfaces;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;

internal interface IDwgViewTemplateDtoConverter
{
    InstanceFilterTreeItemDto ToInstanceFilterDto(InstanceFilterTreeItem instanceFilterTreeItem);
    FamilyFilterTreeItemDto ToFamilyFilterDto(FamilyFilterTreeItemBase familyFilterTreeItem);
    PropertyFilterTreeItemDto ToPropertyFilterDto(PropertyFilterTreeItem propertyFilterTreeItem);

    /// <summary>
    /// The parent is typed as any tree item, since an instance filter can sit under a layout
    /// instance or a property filter.
    /// </summary>
    bool TryGetInstanceFilterFromDto(InstanceFilterTreeItemDto instanceItemDto, IActualFamilyFacadesData familyFacadesData, Visualization.TreeItems.IDwgViewTemplateTreeItem parent, [MaybeNullWhen(false)] out InstanceFilterTreeItem instanceTreeItem);
    bool TryGetFamilyFilterFromDto(FamilyFilterTreeItemDto familyItemDto, IActualFamilyFacadesData familyFacadesData, InstanceFilterTreeItem parent, [MaybeNullWhen(false)] out FamilyFilterTreeItemBase familyTreeItem);
    bool TryGetPropertyFilterFromDto(PropertyFilterTreeItemDto propertyItemDto, IActualFamilyFacadesData familyFacadesData, FamilyFilterTreeItemBase parent, [MaybeNullWhen(false)] out PropertyFilterTreeItem propertyTreeItem);
}
