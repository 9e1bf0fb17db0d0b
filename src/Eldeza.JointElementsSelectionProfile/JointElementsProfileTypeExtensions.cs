/*
 * Reads a product's joint elements profile type from its single IJointElementsSelectionProfile
 * predefined family. The type is created from that family's description.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.JointElementsSelectionProfile.EquipmentTypes;
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.JointElementsSelectionProfile;

public static class JointElementsProfileTypeExtensions
{
    public static bool TryGetProfileType(this IReadOnlyProduct product, [MaybeNullWhen(false)] out JointElementsProfileType profileType)
    {
        Guard.ThrowIf.Argument.IsNull(product, "product");

        // When TryGetSingle reports no single such family, the out value is set to default and
        // false is returned.
        if (!product.GetPredefinedFamilies<IJointElementsSelectionProfile>().TryGetSingle(out var family))
        {
            profileType = default;
            return false;
        }

        // The whole family description is passed to Create, not just one identifier taken from it.
        profileType = JointElementsProfileType.Create(family.AsRepositoryObject().FamilyDescription);
        return true;
    }
}
