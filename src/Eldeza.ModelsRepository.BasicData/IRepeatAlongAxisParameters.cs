/*
 * Declares a single-family facade that holds the parameters for repeating elements along an axis:
 * a transformation, a spacing between elements and a minimum length for the last segment. Each
 * property is hidden and unlocked at the empty context, so the values belong to each instance.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// These attributes tie the facade to its predefined family identifier and to the equality comparer
/// used for it.
/// </summary>
[PredefinedFamily("{F2F0C6CE-6109-483D-B970-6BF03191ABA3}", "RepeatAlongAxisParameters")]
[FacadeComparer(typeof(RepeatAlongAxisParametersEqualityComparer))]
public interface IRepeatAlongAxisParameters: ISingleFamilyFacade
{
    [FamilyProperty(nameof(RepeatAlongAxis.Transformation), nameof(CoordinatesAndOrientation), nameof(RepeatAlongAxis), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    TransformationMatrix Transformation { get; }

    [FamilyProperty(nameof(RepeatAlongAxis.DistanceBetweenElements), nameof(RepeatAlongAxis.DistanceBetweenElements), nameof(RepeatAlongAxis), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    Length DistanceBetweenElements { get; }
    
    /// <summary>
    /// This is a Distance, while the spacing above is a Length, so the two values have different
    /// types.
    /// </summary>
    [FamilyProperty(nameof(RepeatAlongAxis.MinimumLastSegmentLengthBetweenElements), nameof(RepeatAlongAxis.MinimumLastSegmentLengthBetweenElements), nameof(RepeatAlongAxis), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    Distance MinimumLastSegmentLengthBetweenElements { get; }
}
