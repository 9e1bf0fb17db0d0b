/*
 * Builds a linear volume segment between two product instances, each of which carries both a
 * connection-point family and a space-graphic family. It reads each instance's transformation and
 * connection-point facade, and the parameters calculator derives the segment parameters from them.
 * The parameters are stored on the product's linear-volume family, and the second instance can
 * then be repositioned from the first connection point. Missing instances or families, and points
 * the calculator rejects, return a failure output before anything is set.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.ServerUtils.Trace;
using Eldeza.Ventilation.CommandHandlers.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLinearVolumeCreator : IConcurrentLinearVolumeCreator
{
	private readonly IConcurrentLinearVolumeParametersCalculator _parametersCalculator;

	public ConcurrentLinearVolumeCreator(IConcurrentLinearVolumeParametersCalculator parametersCalculator)
	{
		Guard.ThrowIf.Argument.IsNull(parametersCalculator);

		_parametersCalculator = parametersCalculator;
	}

	public IFallibleCommandOutput<EmptyOutput> CreateLinearVolume(
		ProductInstanceId firstInstanceWithConnectionPoint,
		ProductInstanceId secondInstanceWithConnectionPoint,
		RepositoryWriteAccess access, IProduct product,
		bool setUpEndConnectionPoint)
	{
		Guard.ThrowIf.Argument.IsNull(product);

		// The || chain short-circuits, so a missing instance or either missing family yields the
		// same failure.
		if (!access.TryGetProductInstance(firstInstanceWithConnectionPoint, out var firstInstance)
			|| !firstInstance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<ISpaceConnectionPoint> firstConnectionPointFamily)
			|| !firstInstance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<ISpaceGraphicModel> firstVolumeFamily))
		{
			return FallibleCommandOutput.Fail(Strings.CantGetProductInstanceWithConnection);
		}

		if (!access.TryGetProductInstance(secondInstanceWithConnectionPoint, out var secondInstance)
			|| !secondInstance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<ISpaceConnectionPoint> secondConnectionPointFamily)
			|| !secondInstance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<ISpaceGraphicModel> secondVolumeFamily))
		{
			return FallibleCommandOutput.Fail(Strings.CantGetProductInstanceWithConnection);
		}

		var firstInstanceTransformation = firstVolumeFamily.Facade().Transformation;
		var secondInstanceTransformation = secondVolumeFamily.Facade().Transformation;

		var firstFacade = firstConnectionPointFamily.Facade();
		var secondFacade = secondConnectionPointFamily.Facade();

		var volumeFamily = product.GetOrAddFamily<ILinearVolume>();

		// Each point's parameters pair the instance's transformation with its connection-point
		// facade.
		var firstConnectionPointParameters = new ConnectionPointParameters(firstInstanceTransformation, firstFacade);
		var secondConnectionPointParameters = new ConnectionPointParameters(secondInstanceTransformation, secondFacade);

		// The parameters are passed by ref, so the calculator may adjust them; any failure is
		// reported as the points being too close.
		if (!_parametersCalculator.TryCalculateSegmentParameters(
			ref firstConnectionPointParameters,
			ref secondConnectionPointParameters,
			out var segmentParameters))
		{
			return FallibleCommandOutput.Fail(Strings.ConnectionPointsAreTooClose);
		}

		volumeFamily.SetSegmentParameters(segmentParameters);

		if (setUpEndConnectionPoint)
		{
			// The second instance's transformation is recomputed from the first graphic, the new
			// volume and whether the calculator swapped the end sides.
			secondVolumeFamily.SetTransformationFromBeginConnectionPoint(
				firstVolumeFamily,
				volumeFamily,
				segmentParameters.EndSidesExchanged);
		}

		return FallibleCommandOutput.Success();
	}
}
