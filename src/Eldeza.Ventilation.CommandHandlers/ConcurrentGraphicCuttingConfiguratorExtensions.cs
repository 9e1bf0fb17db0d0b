/*
 * Turns a cutting configurator's boolean-plus-error answer into a command output.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository;
using Eldeza.Repeater.GraphicCutting;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Ventilation.CommandHandlers;

internal static class ConcurrentGraphicCuttingConfiguratorExtensions
{
	public static IFallibleCommandOutput<EmptyOutput> TryConfigure(this IConcurrentGraphicCuttingConfigurator cuttingConfigurator,
		RepositoryWriteAccess access,
		IProductInstance graphicProductInstance,
		ProductPredefinedFamily<ILinearVolume> volumeFamily)
	{
		Guard.ThrowIf.Argument.IsNull(cuttingConfigurator);
		Guard.ThrowIf.Argument.IsNull(graphicProductInstance);

		// Three outcomes: false gives a failure with the error; true with no error gives a plain
		// success; true with an error gives a success whose error list carries that message.
		if (!cuttingConfigurator.TryConfigure(access, graphicProductInstance, volumeFamily, out var error))
			return FallibleCommandOutput.Fail(error);

		if (error is null)
			return FallibleCommandOutput.Success();

		return FallibleCommandOutput.Success(default(EmptyOutput), new[] { error });
	}
}
