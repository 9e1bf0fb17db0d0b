using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.JointElementsSelectionProfile.EquipmentTypes;

/// <summary>
/// The type of a joint elements selection profile: the facade of the profile's family. Two
/// profiles are of one type when their families have the same facade.
/// </summary>
public readonly record struct JointElementsProfileType(FamilyFacadeId FacadeId)
{
    /// <summary>
    /// The type of the profile whose family the description describes.
    /// </summary>
    public static JointElementsProfileType Create(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));
        return new JointElementsProfileType(familyDescription.FacadeId);
    }

    /// <summary>
    /// The type of the profiles whose family has the given facade interface in the schema.
    /// </summary>
    public static JointElementsProfileType Create(IConcurrentFamilyFacadeSchema facadeSchema, Type profileFacadeType)
    {
        Guard.ThrowIf.Argument.IsNull(facadeSchema, nameof(facadeSchema));
        Guard.ThrowIf.Argument.IsNull(profileFacadeType, nameof(profileFacadeType));
        return Create(facadeSchema.GetPredefinedFamilyDescription(profileFacadeType));
    }
}
