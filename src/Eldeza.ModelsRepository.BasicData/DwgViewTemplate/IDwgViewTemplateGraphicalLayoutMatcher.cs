using System.Text.Json.Serialization;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate
{
    using BasicData.FacadeComparers;
    using DataProvider;
    using ModelsRepository.PredefinedFamilies;
    using ModelsRepository.PredefinedFamilies.Enums;

    /// <summary>
    /// Сопоставитель фильтра по графической обстановке
    /// </summary>
    [PredefinedFamily("78F1B4D1-1B8A-4C6E-B613-60F23E97C495", "DwgViewTemplateGraphicalLayoutMatcher")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable), FacadeComparer(typeof(DwgViewTemplateGraphicalLayoutMatcherEqualityComparer))]
    public interface IDwgViewTemplateGraphicalLayoutMatcher : IDwgViewTemplateFilteringFamily
    {
        /// <summary>
        /// Идентификатор графической обстановки из справочника ГО
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(GraphicalLayoutId), "GraphicalLayoutId", "DwgViewTemplateGraphicalLayoutMatcher")]
        ProductInstanceId GraphicalLayoutId { get; }

        /// <summary>
        /// Условный номер сопоставителя в шаблоне вида документации с точки зрения родительского документа
        /// </summary>
        [FamilyProperty(nameof(SerialNumberInViewTemplate), "SerialNumber", "DwgViewTemplateGraphicalLayoutMatcher")]
        int SerialNumberInViewTemplate { get; }
    }
}
