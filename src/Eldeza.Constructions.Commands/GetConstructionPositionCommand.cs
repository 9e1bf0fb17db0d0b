using Eldeza.Constructions.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Команда получения позиции конструкции.
/// </summary>
public sealed class GetConstructionPositionCommand : IRepositoryCommand<Position3D>
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="constructionId">Идентификатор конструкции, для которой необходимо получить позицию.</param>
	public GetConstructionPositionCommand(ProductInstanceId constructionId)
	{
		// The id must be initialised; a default struct is rejected before the command is queued.
		Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid);

		ConstructionId = constructionId;
	}


	/// <inheritdoc/>
	public string Name => Strings.GetConstructionPositionCommand;

	/// <summary>
	/// Идентификатор конструкции, для которой необходимо получить позицию.
	/// </summary>
	public ProductInstanceId ConstructionId { get; }
}
