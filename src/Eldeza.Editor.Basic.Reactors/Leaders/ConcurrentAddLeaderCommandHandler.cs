/*
 * Creates a leader of the requested type in a product view, bound to a given instance, inside one
 * transaction described as adding a graphic object. If the view cannot be fetched, the lambda
 * returns without creating anything, yet TryHandle still returns the transaction's own result, so
 * true does not prove a leader was created.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddLeaderCommandHandler :
	IConcurrentRepositoryCommandHandler<EmptyOutput, AddLeaderCommand>
{
	public ConcurrentAddLeaderCommandHandler(IConcurrentRepository concurrentRepository,
		IConcurrentLeaderCreator concurrentLeaderCreator)
	{
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);
		Guard.ThrowIf.Argument.IsNull(concurrentLeaderCreator);

		_concurrentRepository = concurrentRepository;
		_concurrentLeaderCreator = concurrentLeaderCreator;
	}

	public bool TryHandle(AddLeaderCommand input, out EmptyOutput output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		var success = _concurrentRepository.TryExecuteTransaction(access =>
		{
			if (!access.TryGetProductView(input.ViewId, out var productView))
			{
				return;
			}

			_concurrentLeaderCreator.Create(access.ReadAccess,
				productView,
				input.LeaderType,
				input.BoundProductInstanceId,
				input.PositionParameters);
		}, new TransactionInfo(TransactionDescription.AddingGraphicObject, default));

		// The handler produces no data, so output is always default whatever the transaction did.
		output = default;
		return success;
	}

	private readonly IConcurrentRepository _concurrentRepository;
	private readonly IConcurrentLeaderCreator _concurrentLeaderCreator;
}
