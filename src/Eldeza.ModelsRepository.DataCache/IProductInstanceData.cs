using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные, представляющие экземпляр изделия
/// </summary>
public interface IProductInstanceData : IDrawableObjectData
{
    /// <summary>
    ///     Данные видимости и фильтрации по представлениям
    /// </summary>
    IDataCacheEntry<IProductInstanceVisibilityData> VisibilityByFamiliesData { get; }

    /// <summary>
    ///     Данные кеша видимых семейств графических объектов
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IDrawableFamilyData>> DrawableFamiliesData { get; }

    /// <summary>
    ///     Данные кеша вложенных экземпляров изделий
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IProductInstanceData>> NestedInstancesData { get; }

    /// <summary>
    ///     Матрица преобразований вложенного экземпляра
    /// </summary>
    TransformationMatrix Transformation { get; }

    /// <summary>
    ///     Данные кеша оси трассировки с учетом центра
    /// </summary>
    IReadOnlyList<IDataCacheEntry<CenteredTraceAxis>> CenteredTraceAxes { get; }

    /// <summary>
    ///     Данные о текущей системе трубопровода
    /// </summary>
    IDataCacheEntry<ICurrentSystemData> CurrentSystem { get; }

    /// <summary>
    ///     Данные индикации потока
    /// </summary>
    IDataCacheEntry<IColorByVelocityData> ColorByVelocity { get; }
}
