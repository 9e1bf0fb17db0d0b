using Eldeza.ModelsRepository.Products;

namespace Eldeza.Repeater;

/// <summary>
/// Tells whether two product instances are the same placement of the same product, as a repeater's nested instance
/// is matched against the instance it repeats.
/// </summary>
public interface IProductInstanceComparer
{
	/// <summary>
	/// True when both instances are of one product and their compared values are equal.
	/// </summary>
	bool AreProductInstancesEqual(IProductInstance leftProductInstance, IProductInstance rightProductInstance);
}
