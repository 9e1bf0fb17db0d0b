/*
 * Finds the level currently set on a product view: it opens a read connection on the repository,
 * looks up the view by the command's id, takes its current-level facade and turns that level id
 * into a FamilyId.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Levels;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetCurrentLevelCommandHandler
	: IConcurrentRepositoryCommandHandler<FamilyId, GetCurrentLevelCommand>
{
	private readonly IConcurrentRepository _repository;

	public ConcurrentGetCurrentLevelCommandHandler(IConcurrentRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repository);
		_repository = repository;
	}

	public bool TryHandle(GetCurrentLevelCommand input, out FamilyId output)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		// This is set before any lookup, so both false returns hand back FamilyId.Empty.
		output = FamilyId.Empty;

		// The connection is disposed on every return path, including the early false returns.
		using var readConnection = _repository.ReadConnection();
		if (!readConnection.TryGetProductView(input.ProductViewId, out var productView))
			return false;

		if (!productView.TryGetPredefinedFacade<IViewCurrentLevel>(out var viewCurrentLevel))
			return false;

		output = new FamilyId(viewCurrentLevel.LevelId);
		return true;
	}
}
