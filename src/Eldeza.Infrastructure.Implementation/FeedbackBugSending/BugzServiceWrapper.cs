/*
 * Exposes the blocking BugzService calls as tasks. Each method checks its argument for null on the
 * calling thread, then runs the matching BugzService call on the thread pool through Task.Run.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Eldeza.Infrastructure.Implementation.Feedback;
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending
{
    /// <inheritdoc />
    [SuppressMessage("Reliability", "CA2000: Удалить объекты перед потерей области", Justification = "<Ожидание>")]
    public sealed class BugzServiceWrapper : IBugzServiceWrapper
    {
        /// <inheritdoc />
        public Task<bool> AddBugAsync(BugInformation bugInformation)
        {
            Guard.ThrowIf.Argument.IsNull(bugInformation, nameof(bugInformation));
            // The bug's ExceptionDescription is sent as the description element. Any exception
            // thrown by the request faults the returned task instead of reaching the caller
            // directly.
            return Task.Run(() => BugzService.AddBug(bugInformation.Summary, bugInformation.ExceptionDescription,
                                                     bugInformation.Environment, bugInformation.Comment));
        }


        /// <inheritdoc />
        public Task<bool> AddFeedbackAsync(FeedbackInformation feedbackInformation)
        {
            Guard.ThrowIf.Argument.IsNull(feedbackInformation, nameof(feedbackInformation));
            return Task.Run(() => BugzService.AddFeedback(feedbackInformation.Summary, feedbackInformation.Comment));
        }
    }
}
