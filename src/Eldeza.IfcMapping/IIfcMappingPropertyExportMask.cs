using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

/// <summary>
///     Маска для конкретизации значения свойства и зависимости от величины измерения
/// </summary>
public interface IIfcMappingPropertyExportMask
{
    /// <summary>
    ///     Маска для конкретизации значения свойства и зависимости от величины измерения
    /// </summary>
    /// <remarks>
    ///     На каждое вхождение {NumericValue} в этой строке будет заменено готовое строковое число
    /// </remarks>
    string Mask { get; }

    /// <summary>
    ///     Зависимости, приводящие к перерасчету значения свойства при смене их значений.
    /// </summary>
    ConstantList<Eldeza.ModelsRepository.DataProvider.IfcMappingExportMaskDependency> Dependencies { get; }
}
