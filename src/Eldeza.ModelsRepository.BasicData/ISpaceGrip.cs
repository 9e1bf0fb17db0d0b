/*
 * Declares the grip facade: a spatially placed drawable that can belong to multiple families and
 * adds a grip size.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData;

[PredefinedFamily("{CA862B5C-CC13-48B8-9CB1-8FD9D0F88AD4}", nameof(Grip))]
[FacadeComparer(typeof(SpaceGripEqualityComparer))]
public interface ISpaceGrip : ISpaceDrawable, IMultipleFamilyFacade
{
    /// <summary>
    /// This is hidden and locked by default, like the inherited transformation.
    /// </summary>
    [FamilyProperty(nameof(Grip.GripSize), nameof(Grip.GripSize), nameof(Grip), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Length GripSize { get; }
}
