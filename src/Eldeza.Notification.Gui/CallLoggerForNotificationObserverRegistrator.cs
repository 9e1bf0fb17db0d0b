/*
 * Wraps an IDisposable and logs a call to its Dispose at Debug with the elapsed time. A failing
 * Dispose is logged as a Warning and rethrown.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Guard;
using System.Diagnostics;
using Exception = System.Exception;
using System.Text;

namespace Eldeza.Notification.Gui;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForNotificationObserverRegistrator : System.IDisposable
{
    /// <summary>
    /// Disposable whose Dispose this proxy forwards.
    /// </summary>
    private readonly System.IDisposable __item0;

    private readonly ILogger _logger;

    internal CallLoggerForNotificationObserverRegistrator(System.IDisposable __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public void Dispose()
    {
        var methodName = "Eldeza.Notification.Gui.NotificationObserverRegistrator.Dispose";
        var args = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // With NotificationObserverRegistrator as the target, this ends every subscription it
            // made.
            __item0.Dispose();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
