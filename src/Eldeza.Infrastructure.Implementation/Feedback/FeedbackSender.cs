/*
 * Sends one feedback message. It validates the parameters, lets the injected
 * IFeedbackInformationBuilder turn the email and comment into a FeedbackInformation, and hands
 * that to IConcurrentFeedbackAndBugSenderService. The returned Task is the sender service's own,
 * so completion and any user notification are decided there.
 */
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Implementation.FeedbackBugSending;
using Eldeza.Infrastructure.Model.Feedback;

namespace Eldeza.Infrastructure.Implementation.Feedback
{
    [InstancePerRequestAttribute(typeof(IApplicationLifetimeTag))]
    internal sealed class FeedbackSender : IFeedbackSender
    {
        /// <inheritdoc />
        public Task SendFeedbackAsync(FeedbackParameters feedbackParameters)
        {
            Guard.ThrowIf.Argument.IsNull(feedbackParameters, nameof(feedbackParameters));
            // Building runs synchronously, so a null email or comment inside the parameters throws
            // from this call before any Task exists.
            FeedbackInformation feedbackInformation =
                _feedbackInformationBuilder.BuildInformation(feedbackParameters.FeedbackEmail, feedbackParameters.FeedbackComment);
            // Returned without awaiting, so this method adds no async state machine of its own.
            return _feedbackAndBugSenderService.SendFeedbackAsync(feedbackInformation);
        }


        public FeedbackSender(IConcurrentFeedbackAndBugSenderService feedbackAndBugSenderService,
                              IFeedbackInformationBuilder feedbackInformationBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(feedbackInformationBuilder, nameof(feedbackInformationBuilder));
            Guard.ThrowIf.Argument.IsNull(feedbackAndBugSenderService, nameof(feedbackAndBugSenderService));
            _feedbackAndBugSenderService = feedbackAndBugSenderService;
            _feedbackInformationBuilder = feedbackInformationBuilder;
        }


        private readonly IConcurrentFeedbackAndBugSenderService _feedbackAndBugSenderService;
        private readonly IFeedbackInformationBuilder _feedbackInformationBuilder;
    }
}
