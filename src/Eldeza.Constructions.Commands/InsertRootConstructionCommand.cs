using Eldeza.Constructions.Commands.Resources;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Команда вставки корневой конструкции.
/// </summary>
public sealed class InsertRootConstructionCommand : ProductCommand, IFallibleRepositoryCommand<ProductInstanceId>
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="productId">Идентификатор продукта.</param>
	/// <param name="constructionToInsertId">Идентификатор вставляемой конструкции.</param>
	/// <param name="placement">Позиционирование вставляемой конструкции.</param>
	public InsertRootConstructionCommand(ModelId productId, ModelId constructionToInsertId, TransformationMatrix placement)
		: base(productId)
	{
		// Only the placement is validated; both model ids are taken as given.
		Guard.ThrowIf.Argument.IsNull(placement);

		ConstructionToInsertId = constructionToInsertId;
		Placement = placement;
	}


	/// <inheritdoc/>
	public string Name => Strings.InsertRootConstructionCommand;

	/// <summary>
	/// Идентификатор вставляемой конструкции.
	/// </summary>
	public ModelId ConstructionToInsertId { get; }

	/// <summary>
	/// Позиционирование вставляемой конструкции.
	/// </summary>
	public TransformationMatrix Placement { get; }
}
