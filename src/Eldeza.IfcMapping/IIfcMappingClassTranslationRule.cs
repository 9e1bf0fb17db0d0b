using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

/// <summary>
///     Правило трансляции класса
/// </summary>
public interface IIfcMappingClassTranslationRule
{
    /// <summary>
    ///     Уникальный идентификатор правила
    /// </summary>
    IfcMappingClassTranslationRuleId? Id { get; }

    /// <summary>
    ///     Номер этапа трансляции
    /// </summary>
    int SerialNumber { get; }

    /// <summary>
    ///     Название правила
    /// </summary>
    string Name { get; }

    /// <summary>
    ///     Объекты моделей будут выгружены в IFC с этим классом
    /// </summary>
    Eldeza.ModelsRepository.DataProvider.IfcObjectClass IfcObjectClass { get; }

    /// <summary>
    ///     Описание трансляции экземпляров
    /// </summary>
    IIfcMappingInstanceTranslationRule InstanceTranslationRule { get; }

    /// <summary>
    ///     Список фильтров, по которым осуществляется присваивание исходного объекта этому классу
    /// </summary>
    ConstantList<IIfcMappingInstanceFilter> GetFilters();
}
