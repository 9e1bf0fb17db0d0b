namespace Eldeza.Collaboration.Merge.Data;

/// <summary>
/// Данные конфликта слияния, переданные для показа пользователю.
/// </summary>
public interface IMergeConflictData
{
}
