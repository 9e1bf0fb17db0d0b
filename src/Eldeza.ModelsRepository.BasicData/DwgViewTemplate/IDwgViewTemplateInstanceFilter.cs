using System.Text.Json.Serialization;
using Eldeza.CommonValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate
{
    using BasicData.FacadeComparers;
    using DataProvider;
    using ModelsRepository.PredefinedFamilies;

    /// <summary>
    /// Фильтр экземпляров изделий по экземпляру графического примитива
    /// </summary>
    [PredefinedFamily("A4451444-9485-4848-9E37-8DF4D4314A69", "DwgViewTemplateInstanceFilter")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable), FacadeComparer(typeof(DwgViewTemplateInstanceFilterEqualityComparer))]
    public interface IDwgViewTemplateInstanceFilter : IDwgViewTemplateFilteringFamily, IMultipleFamilyFacade
    {
        /// <summary>
        /// Идентификатор сопоставителя по графической обстановке, в котором находится данный фильтр
        /// </summary>
        [FamilyProperty(nameof(GraphicalLayoutMatcherId), "GraphicalLayoutMatcherId", "DwgViewTemplateInstanceFilter")]
        InstanceId GraphicalLayoutMatcherId { get; }

        /// <summary>
        /// Условный номер фильтра в сопоставителе с точки зрения родительского семейства
        /// </summary>
        [FamilyProperty(nameof(SerialNumberInGraphicalLayoutMatcher), "SerialNumber", "DwgViewTemplateInstanceFilter")]
        int SerialNumberInGraphicalLayoutMatcher { get; }
    }
}
