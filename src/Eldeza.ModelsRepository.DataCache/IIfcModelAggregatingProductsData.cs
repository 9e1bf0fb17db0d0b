using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Изделия, агрегирующие IFC-модели
/// </summary>
public interface IIfcModelAggregatingProductsData : IDataWithInnerEntries
{
    /// <summary>
    ///     Данные агрегирующих изделий
    /// </summary>
    ConstantList<IfcAggregatingProductData> AggregatingProducts { get; }
}
