/*
 * Creates one piece of ventilation equipment in a transaction: it finds the host product, picks a
 * creator by equipment type, resolves every picked connection point and hands the connections to
 * that creator. Creators are indexed by their own EquipmentType once, at construction. Any lookup
 * failure ends the transaction body with a failure output, while the returned flag reports the
 * transaction itself.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.CommandHandlers.EquipmentCreators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Collections.Generic;

namespace Eldeza.Ventilation.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCreateVentilationEquipmentCommandHandler
	: IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, CreateVentilationEquipmentCommand>
{
	private readonly IConcurrentRepository _repository;
	private readonly ConstantDictionary<VentilationEquipmentType, IVentilationEquipmentCreator> _creators;

	public ConcurrentCreateVentilationEquipmentCommandHandler(IConcurrentRepository repository,
		IReadOnlyList<IVentilationEquipmentCreator> creators)
	{
		Guard.ThrowIf.Argument.IsNull(creators);
		Guard.ThrowIf.Argument.IsNull(repository);

		_repository = repository;

		// Each creator is stored under the type it reports, so a command for a type with no
		// registered creator fails per command rather than at construction.
		_creators = creators.ToConstantDictionary(c => c.EquipmentType);
	}

	public bool TryHandle(CreateVentilationEquipmentCommand input,
		out IFallibleCommandOutput<EmptyOutput> output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		IFallibleCommandOutput<EmptyOutput>? result = null;
		var isSuccessResult = _repository.TryExecuteTransaction(access =>
		{
			if (!access.TryGetProduct(input.HostTopObjectModelId, out var product))
			{
				result = FallibleCommandOutput.Fail(Resources.Strings.CantGetProduct);
				return;
			}

			// The failure message names the requested type, for example the enum value's ToString
			// text.
			if (!_creators.TryGetValue(input.EquipmentType, out var creator))
			{
				result = FallibleCommandOutput.Fail(
					Resources.Strings.CantFindCreatorForEquipmentType(input.EquipmentType.ToString()));
				return;
			}

			// The connections keep the order of the picked points, which each creator reads by index.
			var connections = new EquipmentConnection[input.ConnectionPoints.Count];
			for (var i = 0; i < connections.Length; i++)
			{
				// The first point that cannot be resolved stops the loop, and its failure output
				// becomes the result, so no equipment is created; with zero points the creator
				// receives an empty array.
				if (!EquipmentConnection.TryCreateById(input.ConnectionPoints[i], access, out var connection, out var failure))
				{
					result = failure;
					return;
				}

				connections[i] = connection;
			}

			result = creator.Create(product, connections, input.EquipmentCreationParameters);
		},
		TransactionDescription.EditingPipe);

		// Throws if the transaction returned without the lambda having assigned a result.
		Guard.ThrowIf.Variable.IsNull(result);

		output = result;
		return isSuccessResult;
	}
}
