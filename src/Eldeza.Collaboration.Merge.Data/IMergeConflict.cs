namespace Eldeza.Collaboration.Merge.Data;

/// <summary>
/// Обнаруженный конфликт слияния.
/// </summary>
public interface IMergeConflict
{
	/// <summary>
	/// Идентификатор конфликта.
	/// </summary>
	MergeConflictId ConflictId { get; }
}
