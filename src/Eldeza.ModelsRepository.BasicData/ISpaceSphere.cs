/*
 * Declares a hidden sphere facade: a spatially placed drawable that can belong to several families
 * and is sized by a radius.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData;

[PredefinedFamily("{6AD8FC1B-4441-49EF-80E3-088150B23677}", nameof(Sphere))]
[FacadeComparer(typeof(SpaceSphereEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface ISpaceSphere : ISpaceDrawable, IMultipleFamilyFacade
{
    /// <summary>
    /// The radius is a Length that is hidden and locked by default, like the transformation
    /// inherited from ISpaceDrawable.
    /// </summary>
    [FamilyProperty(nameof(Sphere.Radius), nameof(Sphere.Radius), nameof(Sphere), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Length Radius { get; }
}
