using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Ventilation.CommandHandlers;

/// <summary>
/// Sets a product's linear volume between the connection points of two instances.
/// </summary>
public interface IConcurrentLinearVolumeCreator
{
	/// <summary>
	/// Adds (or takes) the product's linear volume family and sets its segment from the two instances' connection points;
	/// with <paramref name="setUpEndConnectionPoint"/> the second instance is then placed from the first along the volume.
	/// </summary>
	IFallibleCommandOutput<EmptyOutput> CreateLinearVolume(ProductInstanceId firstInstanceWithConnectionPoint,
		ProductInstanceId secondInstanceWithConnectionPoint, RepositoryWriteAccess access, IProduct product,
		bool setUpEndConnectionPoint);
}
