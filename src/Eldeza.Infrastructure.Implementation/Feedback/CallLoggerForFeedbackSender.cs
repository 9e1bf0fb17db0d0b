/*
 * Wraps another IFeedbackSender and logs each SendFeedbackAsync call. It writes a debug entry with
 * the parameters' ToString text, then either a debug exit with the returned Task and the elapsed
 * milliseconds, or a warning and rethrow when the call throws synchronously. The same Task object
 * is handed back, so awaiting it behaves as awaiting the wrapped sender.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Eldeza.Infrastructure.Model.Feedback;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.Infrastructure.Implementation.Feedback
{
    /// <inheritdoc />
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForFeedbackSender : IFeedbackSender
    {
        internal CallLoggerForFeedbackSender(IFeedbackSender __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public System.Threading.Tasks.Task SendFeedbackAsync(Eldeza.Infrastructure.Model.Feedback.FeedbackParameters feedbackParameters)
        {
            const string methodName = @"Eldeza.Infrastructure.Implementation.Feedback.FeedbackSender.SendFeedbackAsync";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.Infrastructure.Model.Feedback.FeedbackParameters feedbackParameters = {feedbackParameters} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.SendFeedbackAsync(feedbackParameters);
                __stopwatch.Stop();
                // The Task is logged and timed as soon as it is returned, so the elapsed time
                // covers only the synchronous part of the call. A failure that surfaces later,
                // when the Task faults, is neither caught nor logged here.
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }


        private readonly IFeedbackSender __item0;
        private readonly ILogger _logger;
    }
}
