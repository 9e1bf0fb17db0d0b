namespace Eldeza.Infrastructure.Model.Feedback;

/// <summary>
/// The feedback the user writes: the email to answer to and the comment.
/// </summary>
public sealed record FeedbackParameters(string FeedbackEmail, string FeedbackComment);
