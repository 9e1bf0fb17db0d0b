using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.ModelsRepository.Families;

/// <summary>
/// What a family's description tells of the family.
/// </summary>
public static class FamilyDescriptionExtensions
{
    /// <summary>
    /// True when the family is a construction's: its facade type is <see cref="IConstruction"/> or derives from it.
    /// </summary>
    public static bool IsConstructionFamily(this IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        return familyDescription.FamilyType.IsAssignableTo(typeof(IConstruction));
    }
}
