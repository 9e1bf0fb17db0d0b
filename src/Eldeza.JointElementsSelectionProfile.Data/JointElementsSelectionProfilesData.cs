using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
///  	Операции с профилями выбора оборудования на систему - получение спискоа всех профилей и получение профиля в редактируемом виде по его номеру  
/// </summary>
public sealed class JointElementsSelectionProfilesData
{
	public JointElementsSelectionProfilesData(
		ConstantList<JointElementsSelectionProfileDescription> profiles,
		JointElementTypeNames jointElementTypeNames)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(profiles.IsValid, nameof(profiles));
		Guard.ThrowIf.Argument.IsNull(jointElementTypeNames, nameof(jointElementTypeNames));
		
		Profiles = profiles;
		JointElementTypeNames = jointElementTypeNames;
	}
	
	
	public ConstantList<JointElementsSelectionProfileDescription> Profiles { get; }
	
	public JointElementTypeNames JointElementTypeNames { get; }
	
	
	/// <summary>
	/// Shared empty instance: no profiles and the empty names table. Callers can use it instead of
	/// null.
	/// </summary>
	public static readonly JointElementsSelectionProfilesData Empty = new(
		ConstantList<JointElementsSelectionProfileDescription>.Empty,
		JointElementTypeNames.Empty);
}
