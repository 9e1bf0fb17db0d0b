using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Represents instance of the system family that defines checking parameters for some objects.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
[PublicAPI]
[FacadeComparer(typeof(ChecksEqualityComparer))]
[PredefinedFamily("C7B969C8-7D87-4D1F-B8F7-EF381A9D30B0", "Checks")]
public interface IChecks : ISingleFamilyFacade
{
	/// <summary>
	/// Depending on this property value,
	/// the entire ventilation system will or will not be considered as a single ventilation system
	/// in the ventilation system break check.
	/// It indicates the return value
	/// of the <see cref="IChecksHelper.GetIgnoreBreaksVentilationSystem"/> method.
	/// For more info, see
	///<see href="#sg_disable_ventilation_break_check">
	///attrCheckVentilationBreak</see>.
	/// </summary>
	[FamilyProperty("CheckVentilationSystemBreak", "CheckVentilationSystemBreak", "Checks", PropertyEditMode.Hidden,
		null, LockState.AlwaysLock)]
	bool CheckVentilationSystemBreak { get; }
}
