using System;

namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс позволяет выполнять потокобезопасное чтение и запись   
/// </summary>   
/// <remarks>   
/// SRS: Graphicsymbols-DataModel-DataInMemoryCache-09   
/// </remarks>   
public interface IConcurrentAccessor
{
    /// <summary>   
    /// Выполнить чтение в потоке   
    /// </summary>   
    /// <typeparam name="T">Тип результата</typeparam>   
    /// <param name="func">Функция чтения</param>   
    /// <returns>Прочитанные данные</returns>   
    T PerformWithReadAccess<T>(Func<T> func);

    /// <summary>   
    /// Выполнить запись в потоке   
    /// </summary>   
    /// <param name="action">Действие записи</param>   
    void PerformWithWriteAccess(Action action);
}
