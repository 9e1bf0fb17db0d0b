/*
 * Sends bugs and feedback through IBugzServiceWrapper and reports each outcome as a user
 * notification rather than to the caller. SendBugAsync and SendFeedbackAsync only start the
 * wrapper's task and pass it, with a localized title, to ProceedTaskAsync. ProceedTaskAsync awaits
 * the task and shows Strings.СпасибоЗаПомощь on true, an error built with
 * Strings.ПроверьтеВашеСоединение on false, or an error with the exception on a fault. A failed
 * send therefore becomes a notification instead of a faulted Task.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Eldeza.Infrastructure.Implementation.Feedback;
using Eldeza.Infrastructure.Implementation.Resources;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Infrastructure.Model.Notification;
using Prisarix.Common.Logging;

using Environment = System.Environment;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending
{
    /// <summary>
    ///     Сервер обратной связи.
    /// </summary>
    public sealed class ConcurrentFeedbackAndBugSenderService : IConcurrentFeedbackAndBugSenderService
    {
        private void NotifyThatSendingSuccessful(string title)
        {
            string message = Strings.СпасибоЗаПомощь;
            ShowNotification(message, title, Icon.Information);
        }


        private void NotifyThatSendingFailed(string title)
        {
            // The false-result message is built from "." and Strings.ПроверьтеВашеСоединение,
            // while the exception overload passes a newline and the exception itself.
            string message = Strings.ОшибкаОтправкиСообщения(".", Strings.ПроверьтеВашеСоединение);
            ShowNotification(message, title, Icon.Error);
        }


        private void NotifyThatSendingFailed(Exception exception, string title)
        {
            string message = Strings.ОшибкаОтправкиСообщения(Environment.NewLine, exception);
            // Only the exception case is logged, with its full ToString; a false result is shown
            // but not logged.
            _logger.Log(LogEventLevel.Error, exception.ToString());
            ShowNotification(message, title, Icon.Error);
        }


        private void ShowNotification(string text, string title, Icon icon)
        {
            // Failures of the notification service are logged and swallowed, so a broken
            // notification does not turn a finished send into a faulted task.
            try
            {
                _notificationService.Notify(text, title, icon);
            }
            catch (Exception exception)
            {
                _logger.Log(LogEventLevel.Error, exception.ToString());
            }
        }


        /// <summary>
        ///     Конструктор.
        /// </summary>
        /// <param name="notificationService">Системная служба уведомлений.</param>
        /// <param name="logger">Логгер.</param>
        /// <param name="bugzServiceWrapper">Обертка запросов к сервису баг трекера.</param>
        [SuppressMessage("ReSharper", "ConvertIfStatementToConditionalTernaryExpression")]
        public ConcurrentFeedbackAndBugSenderService(IConcurrentNotificationService notificationService, ILogger logger,
                                                     IBugzServiceWrapper bugzServiceWrapper)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(notificationService, nameof(notificationService));
            Guard.ThrowIf.Argument.IsNull(bugzServiceWrapper, nameof(bugzServiceWrapper));
            _notificationService = notificationService;
            _logger = logger;
            _bugzServiceWrapper = bugzServiceWrapper;
        }


        /// <inheritdoc />
        public Task SendBugAsync(BugInformation bugInformation)
        {
            Guard.ThrowIf.Argument.IsNull(bugInformation, nameof(bugInformation));
            // The task is obtained first, and its outcome is handled entirely by ProceedTaskAsync.
            Task<bool> task = _bugzServiceWrapper.AddBugAsync(bugInformation);
            return ProceedTaskAsync(task, Strings.ОтправкаСообщенияОбОшибке);
        }


        /// <inheritdoc />
        public Task SendFeedbackAsync(FeedbackInformation feedbackInformation)
        {
            Guard.ThrowIf.Argument.IsNull(feedbackInformation, nameof(feedbackInformation));
            Task<bool> task = _bugzServiceWrapper.AddFeedbackAsync(feedbackInformation);
            return ProceedTaskAsync(task, Strings.ОтправкаОтзыва);
        }


        private async Task ProceedTaskAsync(Task<bool> task, string title)
        {
            bool result;
            try
            {
                // With ConfigureAwait(false), the notification calls below can run on a
                // thread-pool thread rather than the caller's context.
                result = await task.ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                NotifyThatSendingFailed(exception, title);
                // Returning here keeps the failure from also reaching the result check below; the
                // exception is not rethrown.
                return;
            }

            if (result)
            {
                NotifyThatSendingSuccessful(title);
            }
            else
            {
                NotifyThatSendingFailed(title);
            }
        }


        private readonly IConcurrentNotificationService _notificationService;
        private readonly ILogger _logger;
        private readonly IBugzServiceWrapper _bugzServiceWrapper;
    }
}
