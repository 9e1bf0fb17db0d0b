/*
 * Derives a product's joint element equipment type from its single IEquipment predefined family.
 * The type is built from that family's facade id.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.JointElementsSelectionProfile;

internal static class JointElementProductEquipmentTypeExtensions
{
    public static bool TryGetEquipmentType(this IReadOnlyProduct product,
                                           [MaybeNullWhen(false)] out SelectionProfileJointElementType equipmentType)
    {
        Guard.ThrowIf.Argument.IsNull(product, "product");

        // When TryGetSingle reports no single IEquipment family, the out value is set to default
        // and false is returned.
        if (!product.GetPredefinedFamilies<IEquipment>().TryGetSingle(out var family))
        {
            equipmentType = default;
            return false;
        }

        var facadeId = family.AsRepositoryObject().FamilyDescription.FacadeId;
        // Only the facade id from the family description is used to identify the equipment type.
        equipmentType = new SelectionProfileJointElementType(facadeId);
        return true;
    }
}
