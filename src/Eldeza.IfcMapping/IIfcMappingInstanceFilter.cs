using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.IfcMapping;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

/// <summary>
///     Условия присваивания класса для объектов
/// </summary>
public interface IIfcMappingInstanceFilter : IInstanceFilter
{
    /// <summary>
    ///     Ид инстанса.
    /// </summary>
    IfcMappingInstanceFilterId? Id { get; }

    /// <summary>
    ///     Имя фильтра
    /// </summary>
    string Name { get; }

    /// <summary>
    ///     Фильтры семейств, определяющие условия присваивания класса к объектам
    /// </summary>
    ConstantList<IfcMappingFamilyFilter> OrderedFamilyFilters { get; }
}
