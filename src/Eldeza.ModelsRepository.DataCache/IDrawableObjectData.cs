using Eldeza.ModelsRepository.BasicData.Grips;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Представляет Объект, данные о котором участвуют в расчете отрисовки.
/// </summary>
public interface IDrawableObjectData : IDataWithInnerEntries
{
    /// <summary>
    ///     Настройки расчета отрисовки узловых точек 
    /// </summary>
    IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }
}
