using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Компонент вместе с изолированным жизненным циклом, в котором он создан; освобождение
    ///     освобождает этот цикл
    /// </summary>
    public interface IIsolatedLifetimeWrapper<out TValue> : IDisposable
    {
        TValue Value { get; }
    }
}
