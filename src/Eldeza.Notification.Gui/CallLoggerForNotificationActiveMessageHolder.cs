/*
 * Wraps an INotificationActiveMessageHolder and forwards every call to it, logging around each
 * call. Each member logs a Debug entry with its arguments before the call, then a Debug entry with
 * the elapsed milliseconds (and the return value, for the property) on success. On failure it logs
 * a Warning with the exception and rethrows it. The only state is the wrapped instance and the
 * logger, both set once in the constructor.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Guard;
using System.Diagnostics;
using Exception = System.Exception;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Notification.Gui.ViewModel;
using System.Text;

namespace Eldeza.Notification.Gui;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForNotificationActiveMessageHolder : Eldeza.Notification.Gui.INotificationActiveMessageHolder
{
    /// <summary>
    /// Target of every forwarded call; it is never replaced after construction.
    /// </summary>
    private readonly Eldeza.Notification.Gui.INotificationActiveMessageHolder __item0;

    private readonly ILogger _logger;

    internal CallLoggerForNotificationActiveMessageHolder(Eldeza.Notification.Gui.INotificationActiveMessageHolder __value, ILogger logger)
    {
        // Both checks run before any field is set, so a proxy cannot exist with a null target or
        // logger.
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public void AddMessages(IReadOnlyList<Eldeza.Notification.Gui.ViewModel.NotificationMessageViewModel> messages)
    {
        var methodName = "Eldeza.Notification.Gui.NotificationActiveMessageHolder.AddMessages";
        var args = new StringBuilder();
        // The list is interpolated, so the logged text is whatever its ToString returns, not its
        // items.
        args.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Notification.Gui.ViewModel.NotificationMessageViewModel> messages = {messages} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.AddMessages(messages);
            // Stopping before the Debug call keeps the logging time out of the measured duration.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw keeps the original stack trace; no elapsed time is logged on this path.
            throw;
        }
    }

    public void RemoveMessages(ReadOnlyList<Eldeza.Notification.Gui.ViewModel.NotificationMessageViewModel> messages)
    {
        var methodName = "Eldeza.Notification.Gui.NotificationActiveMessageHolder.RemoveMessages";
        var args = new StringBuilder();
        // Fixed text is logged in place of the value, so the log never shows which messages were
        // removed.
        args.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Notification.Gui.ViewModel.NotificationMessageViewModel> messages = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.RemoveMessages(messages);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public bool IsWindowVisible
    {
        get
        {
            var methodName = "Eldeza.Notification.Gui.NotificationActiveMessageHolder.get_IsWindowVisible";
            var args = new StringBuilder();
            // No arguments are appended, so the Arguments placeholder receives an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var resultValue = __item0.IsWindowVisible;
                stopwatch.Stop();
                // The forwarded value is logged as well as returned, so each visibility check
                // leaves its result in the log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, resultValue, stopwatch.ElapsedMilliseconds);
                return resultValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
