/*
 * Turns a user's email and feedback text into a FeedbackInformation. The summary is the localized
 * Strings.ОтзывОПрограммеОт text built from the email, and the comment is the environment report
 * from IEnvironmentInfoProvider followed by a newline and the feedback text. Both inputs are
 * checked for null before anything is built; an empty string passes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Implementation.Resources;
using Eldeza.Infrastructure.Model;

using Environment = System.Environment;

namespace Eldeza.Infrastructure.Implementation.Feedback
{
    /// <inheritdoc cref="IFeedbackInformationBuilder" />
    [InstancePerRequestAttribute(typeof(IApplicationLifetimeTag))]
    internal sealed class FeedbackInformationBuilder : IFeedbackInformationBuilder
    {
        public FeedbackInformationBuilder(IEnvironmentInfoProvider environmentInfoProvider)
        {
            Guard.ThrowIf.Argument.IsNull(environmentInfoProvider, nameof(environmentInfoProvider));
            _environmentInfoProvider = environmentInfoProvider;
        }


        /// <inheritdoc />
        public FeedbackInformation BuildInformation(string email, string feedback)
        {
            Guard.ThrowIf.Argument.IsNull(feedback, nameof(feedback));
            Guard.ThrowIf.Argument.IsNull(email, nameof(email));
            string summary = CreateSummary(email);
            string comment = CreateDescription(feedback);
            FeedbackInformation bugInformation = new FeedbackInformation(summary, comment);
            return bugInformation;
        }


        private string CreateSummary(string email)
        {
            string summary = Strings.ОтзывОПрограммеОт(email);
            return summary;
        }


        private string CreateDescription(string feedback)
        {
            // Environment info comes first, so for feedback "Crash on save" the comment is the
            // provider's report, a newline, then "Crash on save". The provider is queried again on
            // every call.
            string description = _environmentInfoProvider.GenerateEnvironmentInfo() + Environment.NewLine + feedback;
            return description;
        }


        private readonly IEnvironmentInfoProvider _environmentInfoProvider;
    }
}
