namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

/// <summary>
/// Определяет член для подписки, а также определяет детали подписки.
/// Сгенерированные реализации состояний изделий и описателей должны подписываться на все члены, по порядку, чтобы они могли создаться и
/// выполнить свою задачу с помощью исходного набора данных и различного набора событий.
/// </summary>
/// <param name="FamilyType">Какого семейства ожидать события.</param>
/// <param name="PresenceType">Какой тип подписки должен создать сгенерированные реализации для конкретного набора событий.</param>
public record struct DescriptionMember(Type FamilyType, PresenceType PresenceType);
