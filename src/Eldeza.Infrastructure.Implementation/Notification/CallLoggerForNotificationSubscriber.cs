/*
 * Logging proxy for one object that is at once an INotificationSubscriber, an IObservable of
 * NotifyData and an IDisposable. Dispose, Notify and Subscribe each log a debug entry with their
 * arguments and forward to the same wrapped object through the matching interface field. They then
 * log the elapsed milliseconds on return, or log a warning and rethrow. Because the proxy
 * implements all three interfaces itself, ConcurrentNotificationService's casts to IObservable and
 * IDisposable succeed on it and still go through the logging.
 */
using System;
using System.Diagnostics;
using Eldeza.Infrastructure.Model.Notification;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.Infrastructure.Implementation.Notification
{
    /// <inheritdoc />
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForNotificationSubscriber : INotificationSubscriber, IObservable<NotifyData>, IDisposable
    {
        internal CallLoggerForNotificationSubscriber(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The three casts run here, so an object lacking any of the three interfaces fails
            // with InvalidCastException at construction rather than on first use.
            __item0 = (System.IDisposable)__value;
            __item1 = (Eldeza.Infrastructure.Model.Notification.INotificationSubscriber)__value;
            __item2 = (System.IObservable<Eldeza.Infrastructure.Model.Notification.NotifyData>)__value;
        }

        public void Dispose()
        {
            const string methodName = @"Eldeza.Infrastructure.Implementation.Notification.NotificationSubscriber.Dispose";
            var __arguments = new System.Text.StringBuilder();
            // Dispose has no parameters, so the argument text is empty and the entry log ends
            // after the method name.
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.Dispose();
                __stopwatch.Stop();
                // Void methods log only the elapsed time, without a return value.
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        public void Notify(Eldeza.Infrastructure.Model.Notification.NotifyData notifyData)
        {
            const string methodName = @"Eldeza.Infrastructure.Implementation.Notification.NotificationSubscriber.Notify";
            var __arguments = new System.Text.StringBuilder();
            // NotifyData is written through its ToString, so the log shows whatever that type
            // prints.
            __arguments.Append($"Eldeza.Infrastructure.Model.Notification.NotifyData notifyData = {notifyData} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item1.Notify(notifyData);
                __stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        public System.IDisposable Subscribe(System.IObserver<Eldeza.Infrastructure.Model.Notification.NotifyData> observer)
        {
            const string methodName = @"Eldeza.Infrastructure.Implementation.Notification.NotificationSubscriber.Subscribe";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"System.IObserver<Eldeza.Infrastructure.Model.Notification.NotifyData> observer = {observer} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue = __item2.Subscribe(observer);
                __stopwatch.Stop();
                // The handle returned by the wrapped object is passed back as is, so disposing it
                // unsubscribes from the wrapped subscriber directly, not through this proxy.
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }


        /// <summary>
        /// All three fields reference the same object passed to the constructor, each typed for one
        /// interface.
        /// </summary>
        private readonly System.IDisposable __item0;
        private readonly Eldeza.Infrastructure.Model.Notification.INotificationSubscriber __item1;
        private readonly System.IObservable<Eldeza.Infrastructure.Model.Notification.NotifyData> __item2;
        private readonly ILogger _logger;
    }
}
