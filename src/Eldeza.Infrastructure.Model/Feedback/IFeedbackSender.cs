namespace Eldeza.Infrastructure.Model.Feedback;

/// <summary>
/// Sends the user's feedback on the program to the support service.
/// </summary>
public interface IFeedbackSender
{
    /// <summary>
    /// Sends the feedback; a failed send is reported to the user as a notification.
    /// </summary>
    Task SendFeedbackAsync(FeedbackParameters feedbackParameters);
}
