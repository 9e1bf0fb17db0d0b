using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Вложенная область жизни; освобождается создавшим её
    /// </summary>
    public interface INestedLifetime : ILifetime, IDisposable
    {
    }
}
