using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed partial class ConcurrentJointElementLengthCalculator
{
    /// <summary>
    /// The length the calculator of the fitting's equipment facade type gives; for a product with no single
    /// equipment family, no calculator of its facade type, or one that declines, the distance between its
    /// connections.
    /// </summary>
    private Distance CalculateLength(in JointElement jointElement)
    {
        var equipmentByProduct = _clientRepository.GetProductsWithSingleEquipmentFamilyData().EquipmentByProduct;
        if (equipmentByProduct.TryGetValue(jointElement.ProductId.RepositoryObjectId, out var equipment)
            && _lengthCalculatorsByEquipmentFacadeType.TryGetValue(equipment.GetPredefinedFamilyFacadeType(), out var calculator)
            && calculator.TryCalculateLength(in jointElement, equipment, out var length))
        {
            return length;
        }

        return CalculateDistanceBetweenConnections(in jointElement);
    }
}
