namespace Eldeza.Infrastructure.Implementation.Feedback;

/// <summary>
/// Построитель <see cref="FeedbackInformation"/>.
/// </summary>
internal interface IFeedbackInformationBuilder
{
    /// <summary>
    /// Создает <see cref="FeedbackInformation"/> по заданным параметрам.
    /// </summary>
    /// <param name="email">Email-пользователя (если указан).</param>
    /// <param name="feedback">Комментарий пользователя.</param>
    FeedbackInformation BuildInformation(string email, string feedback);
}
