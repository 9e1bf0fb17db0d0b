using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;

namespace Eldeza.Ventilation.CommandHandlers;

/// <summary>
/// Creates the linear volume a <see cref="CreateLinearVolumeCommand"/> asks for, for the kind of graphic it cuts.
/// </summary>
public interface IConcurrentGraphicLinearVolumeCreator
{
	/// <summary>
	/// Whether this creator handles the command's graphic to cut.
	/// </summary>
	bool Support(CreateLinearVolumeCommand input, IRepositoryReadAccess access);

	IFallibleCommandOutput<EmptyOutput> CreateLinearVolume(CreateLinearVolumeCommand input, RepositoryWriteAccess access,
		IProduct product);

	/// <summary>
	/// Sets up the automatic cutting of the graphic instance by the new volume.
	/// </summary>
	IFallibleCommandOutput<EmptyOutput> TryConfigureAutoCutGraphic(RepositoryWriteAccess access,
		IProductInstance graphicProductInstance, ProductPredefinedFamily<ILinearVolume> volumeFamily);
}
