/*
 * Wraps an INotificationHelper so that each DisplayNotification call is logged at Debug with its
 * argument and duration. Failures are logged as a Warning and then rethrown unchanged.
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
internal sealed class CallLoggerForNotificationHelper : Eldeza.Notification.Gui.INotificationHelper
{
    private readonly Eldeza.Notification.Gui.INotificationHelper __item0;

    private readonly ILogger _logger;

    internal CallLoggerForNotificationHelper(Eldeza.Notification.Gui.INotificationHelper __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public void DisplayNotification(Eldeza.Infrastructure.Model.Notification.NotifyData notifyData)
    {
        var methodName = "Eldeza.Notification.Gui.NotificationHelper.DisplayNotification";
        var args = new StringBuilder();
        // A null notifyData interpolates as empty text, so the call is still logged before the
        // target rejects it.
        args.Append($"Eldeza.Infrastructure.Model.Notification.NotifyData notifyData = {notifyData} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Errors from the target, such as the out-of-range icon error that NotificationHelper
            // raises, reach the catch below.
            __item0.DisplayNotification(notifyData);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // Rethrowing leaves the caller to handle the exception exactly as if there were no
            // proxy.
            throw;
        }
    }
}
