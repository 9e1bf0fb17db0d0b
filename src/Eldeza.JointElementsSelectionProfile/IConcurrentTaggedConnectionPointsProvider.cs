using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Gives a product's nested connection point instances by the tags of its equipment's connection points.
/// </summary>
public interface IConcurrentTaggedConnectionPointsProvider
{
    /// <summary>
    /// The connection point instance at each tagged point of the product's equipment; tags with no single instance are left out.
    /// </summary>
    ConstantDictionary<ConnectionPointTag, IReadOnlyProductInstance> GetConnectionPointInstancesByTag(IReadOnlyProduct product);
}
