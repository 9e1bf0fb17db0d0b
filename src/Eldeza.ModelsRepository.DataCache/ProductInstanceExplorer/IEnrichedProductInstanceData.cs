namespace Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

/// <summary>
///     Данные обогащенного экземпляра изделия.<br></br>
///     Используется для отрисовки.
/// </summary>
/// <typeparam name="TFragment">Тип, фрагмента данных.</typeparam>
public interface IEnrichedProductInstanceData<out TFragment> where TFragment : class
{
    /// <summary> Базовые данные экземпляра изделия. </summary>
    IProductInstanceData Basic { get; }

    /// <summary> Фрагменты данных изделия, например, грани или вершины полигонального графического объекта.</summary>
    TFragment? Fragment { get; }
}
