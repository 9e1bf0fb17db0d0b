/*
 * Shared flow for commands that change how one instance property gets its value. TryHandle
 * resolves the property named by the command's DependentFieldId inside a write transaction and
 * passes it to SetDependency. Each subclass overrides SetDependency to apply its own kind of
 * value. Output is always default, so only the returned flag reports the outcome.
 */
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.PropertyChanging;

internal abstract class ConcurrentDependentPropertyCommandHandlerBase<TCommand> : IConcurrentRepositoryCommandHandler<EmptyOutput, TCommand>
	where TCommand : DependentPropertyCommand, IRepositoryCommand<EmptyOutput>
{
	private readonly IConcurrentRepository _concurrentRepository;
	private readonly IPropertyInstanceProvider _propertyInstanceProvider;

	/// <summary>
	/// Called inside the transaction opened by TryHandle, so whatever it changes is part of that
	/// transaction.
	/// </summary>
	protected abstract void SetDependency(IPropertyInstance propertyInstance, TCommand command);

	protected ConcurrentDependentPropertyCommandHandlerBase(IConcurrentRepository concurrentRepository, IPropertyInstanceProvider propertyInstanceProvider)
	{
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);
		Guard.ThrowIf.Argument.IsNull(propertyInstanceProvider);

		_concurrentRepository = concurrentRepository;
		_propertyInstanceProvider = propertyInstanceProvider;
	}

	public bool TryHandle(TCommand input, out EmptyOutput output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		output = default;
		
		return _concurrentRepository.TryExecuteTransaction(access =>
		{
			// The property is resolved with the same write access the transaction supplies, not
			// one held by the handler.
			var propertyInstance = _propertyInstanceProvider.GetPropertyInstance(access, input.DependentFieldId);
			
			SetDependency(propertyInstance, input);
		}, TransactionDescription.ChangeInstanceProperty);
	}
}
