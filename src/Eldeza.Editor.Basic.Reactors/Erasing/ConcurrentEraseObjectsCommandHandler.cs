/*
 * Erases objects by grouping the command's erase events by runtime type. Inside one repository
 * transaction it hands each group to a generic method closed over that type. The error kinds
 * gathered along the way become flags on the command output.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentEraseObjectsCommandHandler
	: IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, EraseObjectsCommand>
{
	/// <summary>
	/// Resolved once for the type; if the non-public instance method HandleEraseEventGroup is
	/// absent, type initialization fails with MissingMethodException.
	/// </summary>
	private static readonly MethodInfo HandleEventGroupMethod = typeof(ConcurrentEraseObjectsCommandHandler)
		.GetMethod("HandleEraseEventGroup", BindingFlags.Instance | BindingFlags.NonPublic)
		?? throw new MissingMethodException();

	private readonly ConstantDictionary<Type, IObjectEraseEventHandler> _eraseEventHandlersByType;

	private readonly IConcurrentRepository _repository;

	public ConcurrentEraseObjectsCommandHandler(
		IConcurrentRepository repository,
		IReadOnlyList<IObjectEraseEventHandler> objectErasers)
	{
		Guard.ThrowIf.Argument.IsNull(repository);
		Guard.ThrowIf.Argument.IsNull(objectErasers);

		_repository = repository;

		// Keyed by the event-argument type each handler declares through EventArgsType.
		_eraseEventHandlersByType = objectErasers
			.ToConstantDictionary(objectEraser => objectEraser.EventArgsType);
	}

	public bool TryHandle(
		EraseObjectsCommand input,
		[MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		var eraseErrors = new HashSet<EraseError>();

		// Grouping uses GetType, so each concrete argument class gets its own group. The query is
		// deferred and is first enumerated inside the transaction.
		var eventArgsGroupsByType = input.EraseEvents
			.AsEnumerable()
			.GroupBy(eraseArgs => eraseArgs.GetType());

		var result = _repository.TryExecuteTransaction(
			description: TransactionDescription.ObjectErasing,
			transaction: writeAccess =>
			{
				foreach (var eventArgsGroup in eventArgsGroupsByType)
				{
					// For example, two EraseFamilyEventArgs and one EraseProductInstanceEventArgs
					// make two groups and so two invocations. Exceptions thrown by the invoked
					// method arrive wrapped in TargetInvocationException.
					HandleEventGroupMethod
						.MakeGenericMethod(eventArgsGroup.Key)
						.Invoke(this, new object[] { eventArgsGroup, writeAccess, eraseErrors });
				}
			});

		// Built whatever the transaction result is; the set records only whether each error kind
		// occurred, not how many times.
		output = new CommandOutputBuilder()
			.WithNotEditableObjects(eraseErrors.Contains(EraseError.NonEditableObject))
			.WithInvalidIds(eraseErrors.Contains(EraseError.NonExistingObject))
			.Build(input.Name);

		return result;
	}
}
