/*
 * Wraps an IObserver of NotifyData and forwards OnNext, OnError and OnCompleted to it. Each
 * forwarded call is logged at Debug, with its argument where it has one, then its duration. Any
 * exception is logged as a Warning and rethrown. Calls pass through in the order the subscription
 * delivers them; the proxy adds no buffering or state of its own.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Guard;
using System.Diagnostics;
using Exception = System.Exception;
using Eldeza.Infrastructure.Model.Notification;
using System.Text;

namespace Eldeza.Notification.Gui;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForNotificationObserver : IObserver<Eldeza.Infrastructure.Model.Notification.NotifyData>
{
    private readonly IObserver<Eldeza.Infrastructure.Model.Notification.NotifyData> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForNotificationObserver(IObserver<Eldeza.Infrastructure.Model.Notification.NotifyData> __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public void OnCompleted()
    {
        var methodName = "Eldeza.Notification.Gui.NotificationObserver.OnCompleted";
        var args = new StringBuilder();
        // OnCompleted takes no argument, so an empty Arguments value is logged.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // When the target is NotificationObserver, OnCompleted does nothing, so only the
            // timing entry follows.
            __item0.OnCompleted();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public void OnError(System.Exception error)
    {
        var methodName = "Eldeza.Notification.Gui.NotificationObserver.OnError";
        var args = new StringBuilder();
        // Interpolating an exception uses its ToString, which includes its type, message and stack
        // trace.
        args.Append($"System.Exception error = {error} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // When the target is NotificationObserver, OnError rethrows the error it receives, so
            // this call ends in the catch and the same error is logged a second time, as a
            // Warning.
            __item0.OnError(error);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public void OnNext(Eldeza.Infrastructure.Model.Notification.NotifyData value)
    {
        var methodName = "Eldeza.Notification.Gui.NotificationObserver.OnNext";
        var args = new StringBuilder();
        // NotifyData is logged through its ToString before the target checks it for null.
        args.Append($"Eldeza.Infrastructure.Model.Notification.NotifyData value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // For NotificationObserver this is where a balloon notification is shown, so the
            // logged duration covers creating the tray icon.
            __item0.OnNext(value);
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
