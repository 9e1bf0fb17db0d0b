/*
 * TryHandle runs Execute in one transaction described as editing a graphic object and returns
 * Execute's fallible result as output. The boolean reflects only whether the transaction ran.
 * Execute fetches the leader family and treats a leader that already has a valid bound instance as
 * done. Otherwise it checks the target instance exists, then binds the position with the
 * whole-leader kind.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

/// <summary>
/// Binds an unbound leader's position to a product instance, the whole leader following it.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBindLeaderPositionToProductInstanceCommandHandler :
	IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, BindLeaderPositionToProductInstanceCommand>
{
	public ConcurrentBindLeaderPositionToProductInstanceCommandHandler(IConcurrentRepository repository,
		IConcurrentLeaderTransformer leaderTransformer)
	{
		Guard.ThrowIf.Argument.IsNull(leaderTransformer);
		Guard.ThrowIf.Argument.IsNull(repository);

		this._repository = repository;
		this._leaderTransformer = leaderTransformer;
	}

	public bool TryHandle(BindLeaderPositionToProductInstanceCommand input,
		[MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput>? output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		// Written only inside the lambda, so it stays null if the transaction never runs it.
		IFallibleCommandOutput<EmptyOutput>? outputResult = null;

		var success = _repository.TryExecuteTransaction(access => { outputResult = Execute(access, input); },
			new TransactionInfo(TransactionDescription.EditingGraphicObject, TransactionMode.Default));

		if (success)
		{
			// A transaction reported as successful must have produced a result, otherwise this
			// throws.
			Guard.ThrowIf.Variable.IsNull(outputResult);

			output = outputResult;

			return true;
		}

		output = null;

		return success;
	}

	private readonly IConcurrentRepository _repository;
	private readonly IConcurrentLeaderTransformer _leaderTransformer;

	private IFallibleCommandOutput<EmptyOutput> Execute(RepositoryWriteAccess access,
		BindLeaderPositionToProductInstanceCommand input)
	{
		if (!access.TryGetPredefinedFamily(input.LeaderId, out var family))
		{
			return FallibleCommandOutput.Fail(Strings.CannotAccessFamily);
		}

		var currentlyBoundProductInstanceId =
			family.As<ILeaderBase>().IdOfBoundProductInstance;

		// A leader already bound to any instance returns success unchanged, so this command never
		// rebinds it to a different instance.
		var allReadyBound = currentlyBoundProductInstanceId.IsValid;
		if (allReadyBound)
		{
			return FallibleCommandOutput.Success();
		}

		// The fetched instance is used only to confirm it exists; the bind call below takes
		// input.ProductInstanceId directly.
		if (!access.TryGetProductInstance(input.ProductInstanceId,
			    out var productInstance))
		{
			return FallibleCommandOutput.Fail(Strings.CannotAccessProductInstance);
		}
		
		// No position parameters are passed here, unlike the template-based handler.
		_leaderTransformer.BindLeaderPositionToProductInstance(access.ReadAccess,
			family.AsPredefined<ILeaderBase>(),
			LeaderPositionBindingKind.WholeLeader,
			input.ProductInstanceId);
		
		return FallibleCommandOutput.Success();
	}
}
