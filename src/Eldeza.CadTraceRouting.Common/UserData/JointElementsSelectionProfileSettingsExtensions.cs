using Eldeza.Infrastructure.Model.UserData;

namespace Eldeza.CadTraceRouting.Common.UserData;

/// <summary>
///     Reads and writes the joint elements selection profile settings in a project's user data; the manual and the
///     automatic routing commands share them.
/// </summary>
public static class JointElementsSelectionProfileSettingsExtensions
{
	private const string JointElementsSelectionProfileSettingsKey = "JointElementsSelectionProfileSettings";

	/// <summary>
	///     Gets the stored settings, or settings without a profile when none are stored.
	/// </summary>
	public static JointElementsSelectionProfileSettings GetJointElementsSelectionProfileSettings(this IConcurrentProjectUserDataManager userDataManager)
	{
		Guard.ThrowIf.Argument.IsNull(userDataManager);

		return userDataManager.GetProjectData<JointElementsSelectionProfileSettings>(JointElementsSelectionProfileSettingsKey)
		       ?? new JointElementsSelectionProfileSettings();
	}

	/// <summary>
	///     Stores the settings.
	/// </summary>
	public static void SetJointElementsSelectionProfileSettings(this IConcurrentProjectUserDataManager userDataManager, JointElementsSelectionProfileSettings settings)
	{
		Guard.ThrowIf.Argument.IsNull(userDataManager);
		Guard.ThrowIf.Argument.IsNull(settings);

		userDataManager.SetProjectData(JointElementsSelectionProfileSettingsKey, settings);
	}
}
