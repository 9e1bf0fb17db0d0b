using System.Text.Json.Serialization;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate
{
    using BasicData.FacadeComparers;
    using DataProvider;    
    using ModelsRepository.PredefinedFamilies;
    using ModelsRepository.PredefinedFamilies.Enums;

    /// <summary>
    /// Графическая обстановка шаблона вида документации
    /// </summary>
    [PredefinedFamily("7BBAE2C5-B48F-4978-B738-D83C2FCD40DB", "DwgViewTemplateGraphicalLayout")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable), FacadeComparer(typeof(DwgViewTemplateGraphicalLayoutEqualityComparer))]
    public interface IDwgViewTemplateGraphicalLayout : ITemplateProduct
    {
        /// <summary>
        /// Тип условного обозначения графической обстановки ВО
        /// </summary>
        [FamilyProperty(nameof(GraphicalLayoutKind), "GraphicalLayoutKind", "DwgViewTemplateGraphicalLayout")]
        GraphicalLayoutKind GraphicalLayoutKind { get; }
    }
}
