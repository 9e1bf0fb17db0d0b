namespace Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

/// <summary>
///     Представляет загруженные фрагменты данных экземпляра изделия.
/// </summary>
public interface IProductInstanceLoadedFragments
{
    /// <summary> Получает фрагмент данных указанного типа</summary>
    /// <typeparam name="TFragment"> Тип фрагмента данных.</typeparam>
    TFragment? GetFragment<TFragment>() where TFragment : class;
}
