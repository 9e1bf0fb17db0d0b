/*
 * Looks up the current system selection stored on a product view and returns its system id as a
 * ProductId. Each call opens its own read connection and finds the view by the command's view id.
 * It then asks the view for its ICurrentSystemSelection facade. If either lookup fails, the result
 * is false with ProductId.Empty.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetCurrentTraceSystemCommandHandler:IConcurrentRepositoryCommandHandler<ProductId, GetCurrentTraceSystemCommand>
{
	private readonly IConcurrentRepository _repository;
	
	public ConcurrentGetCurrentTraceSystemCommandHandler(IConcurrentRepository repository)
	{
		ThrowIf.Argument.IsNull(repository, nameof(repository));
		_repository = repository;
	}

	public bool TryHandle(GetCurrentTraceSystemCommand input, out ProductId output)
	{
		ThrowIf.Argument.IsNull(input, nameof(input));
		// Output is set before any early return, so a caller that reads it after a false result
		// gets ProductId.Empty.
		output = ProductId.Empty;
		using var readTransaction = _repository.ReadConnection();
		if(!readTransaction.TryGetProductView(input.ProductViewId, out var productView))
		{
			return false;
		}

		if(!productView.TryGetPredefinedFacade<ICurrentSystemSelection>(out var currentSystemSelection))
		{
			return false;
		}

		output = new ProductId(currentSystemSelection.SystemId);
		return true;
	}
}
