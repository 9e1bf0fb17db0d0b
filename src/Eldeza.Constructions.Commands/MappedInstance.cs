using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Привязан объект.
/// </summary>
public sealed class MappedInstance
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="instanceId">Идентификатор объекта.</param>
	/// <param name="instanceName">Имя объекта.</param>
	/// <param name="product">Модель конструкции, к которой привязан объект.</param>
	/// <param name="constructionId">Идентификатор конструкции, к которой привязан объект.</param>
	public MappedInstance(ProductInstanceId instanceId,
		string instanceName,
		ProductId product,
		ProductInstanceId constructionId)
	{
		// Every argument is required: ids must be initialised and the name must not be null,
		// though it may be empty.
		Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid);
		Guard.ThrowIf.Argument.IsNull(instanceName);
		Guard.ThrowIf.Argument.IsStructNotInitialized(!product.IsEmpty());
		Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid);

		InstanceId = instanceId;
		InstanceName = instanceName;
		Product = product;
		ConstructionId = constructionId;
	}


	/// <summary>
	/// Идентификатор привязанного объекта.
	/// </summary>
	public ProductInstanceId InstanceId { get; }

	/// <summary>
	/// Имя привязанного объекта.
	/// </summary>
	public string InstanceName { get; }

	/// <summary>
	/// Модель конструкции, к которой привязан объект.
	/// </summary>
	public ProductId Product { get; }

	/// <summary>
	/// Идентификатор экземпляра конструкции, к которой привязан объект.
	/// </summary>
	public ProductInstanceId ConstructionId { get; }
}
