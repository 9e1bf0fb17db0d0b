using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Владелец корневого жизненного цикла: освобождение освобождает его и весь контейнер
    /// </summary>
    public interface IRootLifetimeManager : IAsyncDisposable
    {
        IAsyncLifetime RootLifetime { get; }
    }
}
