namespace Eldeza.ServerUtils.ImportToProject;

/// <summary>
/// Controls what happens when an imported object already exists in the destination.
/// </summary>
public enum ImportStrategy
{
	/// <summary>
	/// Удалить существующий объект и клонировать новый
	/// </summary>
	ForceCloneObject,

	/// <summary>
	/// Пропустить импортируемый объект
	/// </summary>
	SkipObjectIfExist,

	/// <summary>
	/// Спросить у пользователя, который перетаскивает объкт в область-приёмник на то, что делать
	/// </summary>
	RestoreOrCloneObject
}
