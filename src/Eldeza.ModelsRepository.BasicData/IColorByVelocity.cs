using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Represents the family that defines velocity to colour table.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
[PublicAPI]
[FacadeComparer(typeof(ColorByVelocityEqualityComparer))]
[PredefinedFamily("E24523E0-D94E-4C5F-90B2-D13F971A4594", "Color")]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface IColorByVelocity : ISingleFamilyFacade
{
	/// <summary>
	/// The attribute with binary colour representation.
	/// </summary>
	[FamilyProperty("Color", "Color", "Color", PropertyEditMode.Visible, null, LockState.AlwaysLock)]
	Color Color { get; }
}
