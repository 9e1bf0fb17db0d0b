/*
 * Creates a linear volume between two connection-point instances inside one transaction, then
 * optionally cuts a chosen graphic with it and optionally adds linear ventilation equipment
 * between the same two points. The provider picks the graphic volume creator that builds and cuts
 * the volume. Each step writes its outcome into a captured result and returns early when that
 * outcome is not a clean success, so the output is either the first step that stopped or the last
 * step run. The boolean return is the transaction's outcome, kept apart from the command output.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.CommandHandlers.EquipmentCreators;
using Eldeza.Ventilation.CommandHandlers.Resources;

namespace Eldeza.Ventilation.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCreateLinearVolumeCommandHandler
	: IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, CreateLinearVolumeCommand>
{
	private readonly IConcurrentRepository _repository;
	private readonly IVentilationLinearEquipmentCreator _linearEquipmentCreator;
	private readonly IConcurrentGraphicLinearVolumeCreatorProvider _graphicLinearVolumeCreatorProvider;

	public ConcurrentCreateLinearVolumeCommandHandler(IConcurrentRepository repository,
		IVentilationLinearEquipmentCreator linearEquipmentCreator,
		IConcurrentGraphicLinearVolumeCreatorProvider graphicLinearVolumeCreatorProvider)
	{
		Guard.ThrowIf.Argument.IsNull(repository);
		Guard.ThrowIf.Argument.IsNull(linearEquipmentCreator);
		Guard.ThrowIf.Argument.IsNull(graphicLinearVolumeCreatorProvider);

		_repository = repository;
		_linearEquipmentCreator = linearEquipmentCreator;
		_graphicLinearVolumeCreatorProvider = graphicLinearVolumeCreatorProvider;
	}

	public bool TryHandle(CreateLinearVolumeCommand input, out IFallibleCommandOutput<EmptyOutput> output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		IFallibleCommandOutput<EmptyOutput>? result = null;
		var isSuccessResult = _repository.TryExecuteTransaction(access =>
		{
			// The target product is found through the model of the first connection-point
			// instance.
			if (!access.TryGetProduct(input.FirstInstanceWithConnectionPoint.TopObjectId.ModelId, out var product))
			{
				result = FallibleCommandOutput.Fail(Strings.CantGetProduct);
				return;
			}

			// The provider fails only when more than one specialized creator accepts the input;
			// with none it supplies the default creator.
			if (!_graphicLinearVolumeCreatorProvider.TryProvide(input, access, out var volumeCreator))
			{
				result = FallibleCommandOutput.Fail(Strings.HasMoreThanOneGraphicFamily);
				return;
			}

			result = volumeCreator.CreateLinearVolume(input, access, product);
			// Later steps run only after a clean success; a failure or a success carrying errors
			// is left as the output.
			if (!result.IsSuccessWithoutErrors())
				return;

			if (input.GraphicToCut is {} graphicIdToCut)
			{
				// Throws if the product has no linear-volume family at this point.
				var volumeFamily = product.GetPredefinedFamilyOrThrow<ILinearVolume>();
				// If the graphic instance is not found, cutting is skipped without a failure and
				// the creation result stays as the output.
				if (!access.TryGetProductInstance(graphicIdToCut, out var graphicProduct))
					return;
				
				result = volumeCreator.TryConfigureAutoCutGraphic(access, graphicProduct, volumeFamily);
				if (!result.IsSuccessWithoutErrors())
					return;
			}

			if (input.AddVentilationEquipment)
				result = TryAddVentilationEquipment(product, access, input);
		},
		TransactionDescription.EditingPipe);

		// The result is assigned on every path through the lambda, so this throws only if the
		// transaction returned without running the lambda to an assignment.
		Guard.ThrowIf.Variable.IsNull(result);

		output = result;
		return isSuccessResult;
	}

	/// <summary>
	/// Resolves the first and then the second point into connections and passes them in that order
	/// to the linear creator with default parameters; the first point that cannot be resolved
	/// returns its failure output instead.
	/// </summary>
	private IFallibleCommandOutput<EmptyOutput> TryAddVentilationEquipment(IProduct product,
		RepositoryWriteAccess access,
		CreateLinearVolumeCommand commandParameters)
	{
		if (!EquipmentConnection.TryCreateById(commandParameters.FirstInstanceWithConnectionPoint, access,
			out var firstEquipmentConnection,
			out var output)) return output;

		if (!EquipmentConnection.TryCreateById(commandParameters.SecondInstanceWithConnectionPoint, access,
			out var secondEquipmentConnection,
			out output)) return output;

		return _linearEquipmentCreator.Create(product,
			new[]{firstEquipmentConnection, secondEquipmentConnection},
			new EquipmentCreationParameters());
	}
}
