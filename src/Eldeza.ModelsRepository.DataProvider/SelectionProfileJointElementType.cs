using Guard;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents type of the element at the end of the joint.
/// </summary>
/// <param name="EquipmentFacadeId">The facade id of the equipment.</param>
[StructShouldBeCheckedBeforeUse("IsValid")]
public readonly record struct SelectionProfileJointElementType(FamilyFacadeId EquipmentFacadeId)
{
    /// <summary>
    /// Checks if the struct is initialized.
    /// </summary>
    public bool IsValid => EquipmentFacadeId is not null && EquipmentFacadeId != FamilyFacadeId.Empty;
}
