using System.Collections.Immutable;

namespace Eldeza.CadPlatform.Implementation.Reactors;

/// <summary>
/// Holds listeners for reactor notifications. Add and remove are not synchronized here, so callers
/// must serialize them. GetListeners returns an immutable array, so a snapshot can be iterated or
/// invoked in parallel while the set later changes. NoListeners lets callers skip notification work
/// when nothing is subscribed.
/// </summary>
internal interface IConcurrentReactorListenerHolder<TListener>
{
    /// <summary> Добавляет <paramref name="listener"/> в коллекцию </summary>
    /// <param name="listener"> Слушатель, который хочет получать оповещения о нажатии кнопки мыши </param>
    /// <remarks> Синхронизация вызовов <see cref="AddListener(TListener)"/> и <see cref="RemoveListener(TListener)"/> должна быть обеспечена со стороны вызывающего метода </remarks>
    void AddListener(TListener listener);

    /// <summary> Удаляет <paramref name="listener"/> из коллекции </summary>
    /// <param name="listener"> Слушатель, который не хочет получать оповещения о нажатии кнопки мыши </param>
    /// <remarks> Синхронизация вызовов <see cref="AddListener(TListener)"/> и <see cref="RemoveListener(TListener)"/> должна быть обеспечена со стороны вызывающего метода </remarks>
    void RemoveListener(TListener listener);

    /// <summary> Возвращает слушателей </summary>
    /// <returns> Список слушателей подготовленный для паралельного ихнвока </returns>
    /// <remarks> Синхронизация вызова должна быть обеспечена со стороны вызывающего метода </remarks>
    ImmutableArray<TListener> GetListeners();

    /// <summary> Проверяет, есть ли подписчики </summary>
    /// <returns> Есть ли подписчики </returns>
    bool NoListeners();
}
