namespace Eldeza.Collaboration.Merge.Data;

/// <summary>
/// Перечень возможных уровней важности оповещения.
/// </summary>
public enum MergeNotificationLevel
{
	/// <summary>
	/// Предупреждение.
	/// </summary>
	Warning,
	/// <summary>
	/// Ошибка.
	/// </summary>
	Error
}
