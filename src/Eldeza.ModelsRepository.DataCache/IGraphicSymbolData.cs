using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary> Данные условного графического изображения. </summary>
public interface IGraphicSymbolData : IDrawableFamilyData<IGraphicSymbol>
{
    /// <summary> Данные кеша вложенного экземпляра изделия. </summary>
    IDataCacheEntry<IProductInstanceData> NestedInstanceData { get; }

    /// <summary> Данные кеша связанного экземпляра изделия. </summary>
    IDataCacheEntry<IBoundProductInstanceData> BoundInstanceData { get; }

    /// <summary> Матрица преобразований. </summary>
    TransformationMatrix Transformation { get; }
}
