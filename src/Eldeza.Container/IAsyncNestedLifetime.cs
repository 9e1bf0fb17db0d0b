using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Вложенная область жизни с асинхронным освобождением
    /// </summary>
    public interface IAsyncNestedLifetime : IAsyncLifetime, IAsyncDisposable
    {
    }
}
