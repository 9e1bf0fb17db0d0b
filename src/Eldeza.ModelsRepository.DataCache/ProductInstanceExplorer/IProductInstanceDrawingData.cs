namespace Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

/// <summary>
///     Кеш данных, используемых для отрисовки представления экземпляра изделия репозитория 
///     с его дополнительными данными ("fragments").
/// </summary>
public interface IProductInstanceDrawingData : IDrawableObjectData
{
    /// <summary>
    ///     Данные экземпляра изделия.
    /// </summary>
    IProductInstanceData Basic { get; }

    /// <summary>
    ///     Фрагменты данных изделия, например, грани или вершины полигонального графического объекта.
    /// </summary>
    IProductInstanceLoadedFragments Fragments { get; }
}
