using Eldeza.Notification;

namespace Eldeza.FamilyExclusivityViolationNotification;

/// <summary>
/// Содержит необходимые для отображения нарушения семейной эксклюзивности данные.
/// </summary>
public sealed record ExclusivityViolationNotification(IHideable Hideable, string FamilyName, string ComponentName);
