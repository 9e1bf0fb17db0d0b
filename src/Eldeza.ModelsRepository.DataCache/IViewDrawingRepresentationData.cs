using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные, необходимые для отрисовки объектов представления.
/// </summary>
public interface IViewDrawingRepresentationData : IDataWithInnerEntries
{
    /// <summary>
    ///     Отображаемые объекты
    /// </summary>
    ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>> ObjectsForRepresentation { get; }

    /// <summary>
    ///     Данные содержащие информацию об объекте, определёном для отрисовки.
    /// </summary>
    IDataCacheEntry<IViewData> DrawingViewData { get; }
}
