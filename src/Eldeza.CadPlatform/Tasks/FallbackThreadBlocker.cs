using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Tasks;

/// <summary>
/// Используется в <see cref="CadTaskMethodBuilder"/> для блокировки потока, когда пользователь
/// не вызывал <see cref="CadTaskConfiguration.UseThreadBlocker"/> или когда <see cref="CadTaskConfiguration.ThreadBlockerFactory"/>
/// вернул <c>null</c>.
/// </summary>
internal sealed class FallbackThreadBlocker : IThreadBlocker
{
    /// <summary>
    /// Polling interval: a finished step is noticed up to 100 ms later.
    /// </summary>
    private const int FallbackThreadDelayInMilliseconds = 100;

    /// <inheritdoc />
    public void Interrupt()
    {
        // По идее, ниче не делаем.
    }

    /// <inheritdoc />
    public void BlockThread([CanBeNull] CancellationTokenSource? tokenSource)
    {
        // Ignores the token source and just sleeps; the caller's loop then rechecks whether the
        // step has finished.
        Thread.Sleep(FallbackThreadDelayInMilliseconds);
    }
}
