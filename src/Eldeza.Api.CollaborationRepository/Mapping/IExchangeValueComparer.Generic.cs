namespace Eldeza.Api.CollaborationRepository.Mapping;

/// <summary>
/// Сравнивает значение из модели обмена со значением из репозитория.
/// Должен быть зарегистрирован в контейнере.
/// Если для свойства модели обмена не найден компаратор — свойство не восстанавливается из репозитория.
/// Если для свойства невозможно получить значение — свойство не восстанавливается из репозитория.
/// </summary>
internal interface IExchangeValueComparer<in T> : IExchangeValueComparer
{
    /// <summary>
    /// Typed comparison of an exchange value against a repository value.
    /// </summary>
    bool Equal(T exchangeValue, T repositoryValue);
}
