using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate
{
    using BasicData.FacadeComparers;
    using DataProvider;
    using ModelsRepository.PredefinedFamilies;
    using ModelsRepository.PredefinedFamilies.Enums;

    /// <summary>
    /// Фильтр экземпляров изделий по набору свойств семейства изделий
    /// </summary>
    [PredefinedFamily("314BF5CE-DF66-4161-8039-3C72A3E0DAB7", "DwgViewTemplatePropertyFilter")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable), FacadeComparer(typeof(DwgViewTemplatePropertyFilterEqualityComparer))]
    public interface IDwgViewTemplatePropertyFilter : IDwgViewTemplateFilteringFamily
    {
        /// <summary>
        /// Идентификатор фильтра по семейству, которому принадлежит данный фильтр
        /// </summary>
        [FamilyProperty(nameof(OwningFamilyFilterId), "FilterByFamilyId", "DwgViewTemplatePropertyFilter")]
        InstanceId OwningFamilyFilterId { get; }

        /// <summary>
        /// Список свойств, для которого целесообразно задать правила сопоставления
        /// </summary>
        [FamilyProperty(nameof(PropertyId), "PropertyId", "DwgViewTemplatePropertyFilter", PropertyEditMode.ReadOnly)]
        DataValueFieldId PropertyId { get; }

        /// <summary>
        /// Выражение для фильтра
        /// </summary>
        [FamilyProperty(nameof(Expression), "Expression", "DwgViewTemplatePropertyFilter", PropertyEditMode.ReadOnly)]
        string? Expression { get; }

        /// <summary>
        /// Условия фильтрации для фильтрации по свойствам
        /// </summary>
        [FamilyProperty(nameof(PropertyFilterConditions), "PropertyFilterConditions", "DwgViewTemplatePropertyFilter", PropertyEditMode.ReadOnly)]
        IReadOnlyList<PropertyFilterCondition> PropertyFilterConditions { get; }
    }
}
