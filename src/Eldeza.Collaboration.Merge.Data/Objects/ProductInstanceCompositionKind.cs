namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Перечень возможных видов вложения экземпляров изделий.
/// </summary>
public enum ProductInstanceCompositionKind
{
	/// <summary>
	/// Отсутствует.
	/// </summary>
	None,
	/// <summary>
	/// Изделие.
	/// </summary>
	Product,
	/// <summary>
	/// Экземпляр изделия.
	/// </summary>
	ProductInstance
}
