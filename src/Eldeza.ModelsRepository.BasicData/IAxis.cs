using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Represents a specific <see href="">axis</see>.
/// </summary>
[PublicAPI]
[FacadeComparer(typeof(AxisEqualityComparer))]
[PredefinedFamily("{0962A548-9ADA-49C0-82E2-CD09C386FC48}", "Axis")]
public interface IAxis : IDrawable, ISingleFamilyFacade
{
	#region Properties

	/// <summary>
	/// Represents the value of an
	/// <see href="">axisTraceSegmentInterpolation</see>
	/// attribute.
	/// </summary>
	[FamilyProperty("TraceSegmentInterpolation", "TraceSegmentInterpolation", "Axis", PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
	TraceSegmentInterpolation TraceSegmentInterpolation { get; }

	/// <summary>
	/// Represents the value of the <see href="">axisInterpolationPoints</see> attribute.
	/// </summary>
	[FamilyProperty("InterpolationPoints", "InterpolationPoints", "Axis", PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
	IReadOnlyList<Position3D> InterpolationPoints { get; }

	/// <summary>
	/// Represents the value of the <see href="">axisBeginOffset</see> attribute.
	/// </summary>
	[FamilyProperty("BeginOffset", "BeginOffset", "Axis", PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
	Distance BeginOffset { get; }

	/// <summary>
	/// Represents the value of the <see href="">axisEndOffset</see> attribute.
	/// </summary>
	[FamilyProperty("EndOffset", "EndOffset", "Axis", PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
	Distance EndOffset { get; }

	#endregion
}
