/*
 * Fallback graphic linear volume creator: it accepts every input, builds the volume through
 * IConcurrentLinearVolumeCreator with the end connection point set up, and refuses every auto-cut
 * request. The provider falls back to it when no specialized creator supports a command.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.CommandHandlers.Resources;

namespace Eldeza.Ventilation.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDefaultGraphicLinearVolumeCreator : IConcurrentDefaultGraphicLinearVolumeCreator
{
	private readonly IConcurrentLinearVolumeCreator _linearVolumeCreator;

	public ConcurrentDefaultGraphicLinearVolumeCreator(IConcurrentLinearVolumeCreator linearVolumeCreator)
	{
		Guard.ThrowIf.Argument.IsNull(linearVolumeCreator);

		_linearVolumeCreator = linearVolumeCreator;
	}

	/// <summary>
	/// Always true; the provider removes this instance from its specialized list, so this answer
	/// never enters the count of matching creators.
	/// </summary>
	public bool Support(CreateLinearVolumeCommand input, IRepositoryReadAccess access)
		=> true;

	public IFallibleCommandOutput<EmptyOutput> CreateLinearVolume(CreateLinearVolumeCommand input,
		RepositoryWriteAccess access,
		IProduct product)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		Guard.ThrowIf.Argument.IsNull(product);

		// Passing true makes the second instance's transformation follow from the first connection
		// point once the segment is computed.
		return _linearVolumeCreator.CreateLinearVolume(input.FirstInstanceWithConnectionPoint,
			input.SecondInstanceWithConnectionPoint,
			access,
			product,
			true);
	}

	/// <summary>
	/// Always fails whatever the arguments, so a command with GraphicToCut that uses this creator
	/// ends in this failure after the volume has been created.
	/// </summary>
	public IFallibleCommandOutput<EmptyOutput> TryConfigureAutoCutGraphic(RepositoryWriteAccess access,
		IProductInstance graphicProductInstance,
		ProductPredefinedFamily<ILinearVolume> volumeFamily)
		=> FallibleCommandOutput.Fail(Strings.NoSelectedGraphicForCutting);
}
