namespace Eldeza.Collaboration.Merge.Data;

/// <summary>
/// Данные решения конфликта слияния, выбранного пользователем.
/// </summary>
public interface IMergeConflictResolutionData
{
}
