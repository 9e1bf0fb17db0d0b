using System.Threading.Tasks;
using Eldeza.Infrastructure.Implementation.Feedback;
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending;

/// <summary>
/// Сервис отправки обращений пользователей.
/// </summary>
public interface IConcurrentFeedbackAndBugSenderService
{
    /// <summary>
    /// Сохраняет информацию о сбое в реестр сбоев и ошибок.
    /// </summary>
    /// <param name="bugInformation">Информация об ошибке.</param>
    Task SendBugAsync(BugInformation bugInformation);

    /// <summary>
    /// Сохраняет информацию о сбое в реестр сбоев и ошибок.
    /// </summary>
    /// <param name="feedbackInformation">Информация об отзыве.</param>
    Task SendFeedbackAsync(FeedbackInformation feedbackInformation);
}
