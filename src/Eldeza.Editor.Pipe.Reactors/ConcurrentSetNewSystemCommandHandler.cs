/*
 * Writes the system chosen in a command into the current system selection of a product view,
 * inside one write transaction tagged SetSystem. The handler returns whatever
 * TryExecuteTransaction reports. SetSystemId does the work inside the transaction callback and
 * creates the view's ICurrentSystemSelection family when it is absent.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Pipe.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSetNewSystemCommandHandler: IConcurrentRepositoryCommandHandler<EmptyOutput, SetSystemCommand>
{
	private readonly IConcurrentRepository _repository;

	public ConcurrentSetNewSystemCommandHandler(IConcurrentRepository repository)
	{
		ThrowIf.Argument.IsNull(repository, nameof(repository));
		_repository = repository;
	}

	public bool TryHandle(SetSystemCommand input, out EmptyOutput output)
	{
		ThrowIf.Argument.IsNull(input, nameof(input));
		var isSucceeded = _repository.TryExecuteTransaction(writeTransaction =>
		{
			SetSystemId(input, writeTransaction);
		}, TransactionDescription.SetSystem);
		output = default;
		return isSucceeded;
	}

	private static void SetSystemId(SetSystemCommand input, RepositoryWriteAccess writeTransaction)
	{
		// A missing view is not treated as an error: the transaction body does nothing, and the
		// result depends on the transaction outcome alone.
		if(!writeTransaction.TryGetProductView(input.ViewId, out var productView))
		{
			return;
		}

		var currentSystemFamily = default(ViewPredefinedFamily<ICurrentSystemSelection>);
		// The existing family is fetched first, and one is added only if none exists. If both
		// steps fail, the exception is thrown inside the transaction callback.
		if(!productView.TryGetPredefinedFamily(out currentSystemFamily)
			&& !productView.TryAddPredefinedFamily(ref currentSystemFamily))
		{
			throw new InvalidOperationException("Can't add another ICurrentSystemSelection family to view");
		}
		// A null SystemToInsertId clears the selection by storing RepositoryObjectId.Empty.
		currentSystemFamily.EditableFacade()
			.SetProperty(currentSystemSelectionFacade => currentSystemSelectionFacade.SystemId,
				input.SystemToInsertId ?? RepositoryObjectId.Empty);
	}
}
