/*
 * Declares a hidden square facade: a spatially placed drawable that can belong to several families
 * and is sized by its side length.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData;

[PredefinedFamily("{E1FEA4E6-81C8-486C-AFA1-481C6B077F3A}", nameof(Square))]
[FacadeComparer(typeof(SpaceSquareEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface ISpaceSquare : ISpaceDrawable, IMultipleFamilyFacade
{
    /// <summary>
    /// This is hidden and locked by default. The square's placement comes from the inherited
    /// transformation.
    /// </summary>
    [FamilyProperty(nameof(Square.SideLength), nameof(Square.SideLength), nameof(Square), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Length SideLength { get; }
}
