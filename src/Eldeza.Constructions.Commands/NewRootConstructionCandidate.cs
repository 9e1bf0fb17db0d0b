using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Кандидат на новую корневую конструкцию.
/// </summary>
public sealed class NewRootConstructionCandidate
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="productId">Модель новой корневой конструкции.</param>
	/// <param name="productName">Имя модели.</param>
	/// <param name="kind">Вид объекта модели.</param>
	public NewRootConstructionCandidate(ModelId productId, string productName, ConstructionKind kind)
	{
		// Only the name is validated; the model id and kind are stored as given.
		Guard.ThrowIf.Argument.IsNull(productName);

		ProductId = productId;
		ProductName = productName;
		Kind = kind;
	}


	/// <summary>
	/// Модель кандидата на новую корневую конструкцию.
	/// </summary>
	public ModelId ProductId { get; }

	/// <summary>
	/// Имя модели.
	/// </summary>
	public string ProductName { get; }

	/// <summary>
	/// Вид объекта модели.
	/// </summary>
	public ConstructionKind Kind { get; }
}
