using Eldeza.Constructions.Commands.Resources;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Команда вставки конструкции указанному объекту.
/// </summary>
public sealed class InsertConstructionAsStructureChildCommand : ProductCommand,
	IFallibleRepositoryCommand<ProductInstanceId>
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="productId">Идентификатор продукта конструкции, в которую добавляется объект.</param>
	/// <param name="childConstructionId">Идентификатор вставляемой конструкции.</param>
	/// <param name="placement">Позиционирование вставляемой конструкции.</param>
	/// <param name="constructionNumber">Номер-обозначение вставляемой конструкции.</param>
	/// <param name="constructionName">Наименование вставляемой конструкции.</param>
	public InsertConstructionAsStructureChildCommand(
		ModelId productId,
		ModelId childConstructionId,
		TransformationMatrix placement,
		string constructionNumber = "",
		string constructionName = "")
		: base(productId)
	{
		// Number and name default to empty strings, but an explicit null is rejected, so the
		// properties are never null.
		Guard.ThrowIf.Argument.IsNull(placement);
		Guard.ThrowIf.Argument.IsNull(constructionNumber);
		Guard.ThrowIf.Argument.IsNull(constructionName);

		// The child id is stored unchecked; only the reference arguments are validated here.
		ChildConstructionId = childConstructionId;
		Placement = placement;
		ConstructionNumber = constructionNumber;
		ConstructionName = constructionName;
	}

	/// <inheritdoc/>
	public string Name => Strings.InsertConstructionAsStructureChildCommand;

	/// <summary>
	/// Идентификатор вставляемой конструкции.
	/// </summary>
	public ModelId ChildConstructionId { get; }

	/// <summary>
	/// Позиционирование вставляемой конструкции.
	/// </summary>
	public TransformationMatrix Placement { get; }

	/// <summary>
	/// Номер-обозначение вставляемой конструкции.
	/// </summary>
	public string ConstructionNumber { get; }

	/// <summary>
	/// Наименование вставляемой конструкции.
	/// </summary>
	public string ConstructionName { get; }
}
