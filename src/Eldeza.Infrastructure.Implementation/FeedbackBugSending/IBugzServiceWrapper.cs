using System.Threading.Tasks;
using Eldeza.Infrastructure.Implementation.Feedback;
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending;

/// <summary>
/// Both methods report success as a bool rather than throwing, so callers must check the result.
/// </summary>
public interface IBugzServiceWrapper
{
    /// <summary>
    /// Добавляет обращение в техническую поддержку.
    /// </summary>
    /// <param name="bugInformation">Информация об ошибке.</param>
    /// <returns>Признак успешной обработки.</returns>
    Task<bool> AddBugAsync(BugInformation bugInformation);

    /// <summary>
    /// Добавляет отзыв в техническую поддержку.
    /// </summary>
    /// <param name="feedbackInformation">Информация об отзыве.</param>
    /// <returns>Признак успешной обработки.</returns>
    Task<bool> AddFeedbackAsync(FeedbackInformation feedbackInformation);
}
