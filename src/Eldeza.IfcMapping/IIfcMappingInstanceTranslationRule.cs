using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

/// <summary>
///     Правило трансляции IFC-класса, описывающее трансляцию экземпляров этого IFC-класса
/// </summary>
public interface IIfcMappingInstanceTranslationRule
{
    /// <summary>
    ///     Уникальный идентификатор правила.
    /// </summary>
    IfcMappingInstanceTranslationRuleId? Id { get; }

    /// <summary>
    ///     Модели будут выгружены в IFC с этим классом
    /// </summary>
    IfcObjectClass IfcObjectClass { get; }

    /// <summary>
    ///     Таблица соответствия свойств объектов модели и свойств ТС в IFC
    /// </summary>
    ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule> TranslationToIfc { get; }

    /// <summary>
    ///     Список правил импорта свойств
    /// </summary>
    ConstantList<IIfcMappingPropertyImportTranslationRule> ImportTranslationRules { get; }

    /// <summary>
    ///     Таблица правил трансляции IFC-свойств в свойства объектов при импорте IFC-файла
    /// </summary>
    ConstantDictionary<TypedIfcPropertyInfo, IIfcMappingPropertyImportTranslationRule> TranslationFromIfc { get; }
}
