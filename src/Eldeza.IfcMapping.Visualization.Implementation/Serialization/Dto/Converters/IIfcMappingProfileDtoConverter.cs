using System.Diagnostics.CodeAnalysis;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// Converts the IFC mapping profile tree's items to their clipboard forms and restores them under
/// the item they are pasted into.
/// </summary>
internal interface IIfcMappingProfileDtoConverter
{
    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    IfcMappingProfileClassTranslationRuleTreeItemDto ToDto(IfcMappingProfileClassTranslationRuleTreeItem value);

    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    IfcMappingProfileInstanceFilterTreeItemDto ToDto(IfcMappingProfileInstanceFilterTreeItem value);

    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    IfcMappingProfileFamilyFilterTreeItemDto ToDto(IfcMappingProfileFamilyFilterTreeItem value);

    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    IfcMappingProfilePropertyFilterTreeItemDto ToDto(IfcMappingProfilePropertyFilterTreeItem value);

    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    IfcMappingProfileInstanceTranslationRuleTreeItemDto ToDto(IfcMappingProfileInstanceTranslationRuleTreeItem value);

    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    IfcMappingProfileFamilyTranslationRuleTreeItemDto ToDto(IfcMappingProfileFamilyTranslationRuleTreeItem value);

    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    IfcMappingProfilePropertyTranslationRuleTreeItemDto ToDto(IfcMappingProfilePropertyTranslationRuleTreeItem value);

    /// <summary>
    /// Restores the item of <paramref name="dto"/> under <paramref name="parent"/>; false when it cannot be restored.
    /// </summary>
    bool TryFromDto(IfcMappingProfileClassTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileClassTranslationRuleTreeItem value);

    /// <summary>
    /// Restores the item of <paramref name="dto"/> under <paramref name="parent"/>; false when it cannot be restored.
    /// </summary>
    bool TryFromDto(IfcMappingProfileInstanceFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileInstanceFilterTreeItem value);

    /// <summary>
    /// Restores the item of <paramref name="dto"/> under <paramref name="parent"/>; false when it cannot be restored.
    /// </summary>
    bool TryFromDto(IfcMappingProfileFamilyFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileFamilyFilterTreeItem value);

    /// <summary>
    /// Restores the item of <paramref name="dto"/> under <paramref name="parent"/>; false when it cannot be restored.
    /// </summary>
    bool TryFromDto(IfcMappingProfilePropertyFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfilePropertyFilterTreeItem value);

    /// <summary>
    /// Restores the item of <paramref name="dto"/> under <paramref name="parent"/>; false when it cannot be restored.
    /// </summary>
    bool TryFromDto(IfcMappingProfileInstanceTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileInstanceTranslationRuleTreeItem value);

    /// <summary>
    /// Restores the item of <paramref name="dto"/> under <paramref name="parent"/>; false when it cannot be restored.
    /// </summary>
    bool TryFromDto(IfcMappingProfileFamilyTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileFamilyTranslationRuleTreeItem value);

    /// <summary>
    /// Restores the item of <paramref name="dto"/> under <paramref name="parent"/>; false when it cannot be restored.
    /// </summary>
    bool TryFromDto(IfcMappingProfilePropertyTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfilePropertyTranslationRuleTreeItem value);
}
