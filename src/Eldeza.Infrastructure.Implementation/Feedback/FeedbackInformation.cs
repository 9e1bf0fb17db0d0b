/*
 * Holds the summary and comment texts of one feedback message, each checked for null on
 * construction and exposed as internal read-only properties that BugzServiceWrapper passes to the
 * service.
 */
namespace Eldeza.Infrastructure.Implementation.Feedback
{
    /// <summary>
    ///     Информация об отзыве.
    /// </summary>
    public sealed class FeedbackInformation
    {
        internal FeedbackInformation(string summary, string comment)
        {
            Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
            Guard.ThrowIf.Argument.IsNull(comment, nameof(comment));
            Comment = comment;
            Summary = summary;
        }


        internal string Comment { get; }

        internal string Summary { get; }
    }
}
