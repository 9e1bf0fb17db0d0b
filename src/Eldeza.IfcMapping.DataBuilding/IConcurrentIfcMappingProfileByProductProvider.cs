using Eldeza.ModelsRepository.Products;

namespace Eldeza.IfcMapping.DataBuilding;

/// <summary>
/// Reads an IFC mapping profile product's rule families into the profile's mapping data, one profile per schema version.
/// </summary>
public interface IConcurrentIfcMappingProfileByProductProvider
{
    /// <summary>
    /// The product's mapping data; rules that could not be read are left out and reported in its issues.
    /// </summary>
    IfcMappingData GetIfcMappingData(IReadOnlyProduct profileProduct);
}
