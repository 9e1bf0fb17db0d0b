using Eldeza.Infrastructure.Model.UserData;

namespace Eldeza.CadAutomaticTraceRouting.Commands.UserData;

/// <summary>
///     Defines extension methods for <see cref="IConcurrentProjectUserDataManager" />.
/// </summary>
internal static class ConcurrentProjectUserDataManagerExtensions
{
	/// <summary>
	/// Changing this key leaves settings already stored under the old key unread, and every project
	/// falls back to the defaults.
	/// </summary>
	private const string AutomaticTraceRoutingSettingsKey = "AutomaticTraceRoutingSettings";

	/// <summary>
	///     Gets automatic trace routing settings.
	/// </summary>
	/// <param name="userDataManager">
	///     User data manager.
	/// </param>
	/// <returns>
	///     Stored settings, or default settings if none are stored.
	/// </returns>
	public static AutomaticTraceRoutingSettings GetAutomaticTraceRoutingSettings(this IConcurrentProjectUserDataManager userDataManager)
	{
		Guard.ThrowIf.Argument.IsNull(userDataManager);

		// When nothing is stored under the key the defaults apply: cutting is on and the preserved
		// distance is 50 / 1000.0 = 0.05 meters.
		return userDataManager.GetProjectData<AutomaticTraceRoutingSettings>(AutomaticTraceRoutingSettingsKey)
		       ?? new AutomaticTraceRoutingSettings();
	}

	/// <summary>
	///     Sets automatic trace routing settings.
	/// </summary>
	/// <param name="userDataManager">
	///     User data manager.
	/// </param>
	/// <param name="settings">
	///     Automatic trace routing settings.
	/// </param>
	public static void SetAutomaticTraceRoutingSettings(this IConcurrentProjectUserDataManager userDataManager, AutomaticTraceRoutingSettings settings)
	{
		Guard.ThrowIf.Argument.IsNull(settings);
		Guard.ThrowIf.Argument.IsNull(userDataManager);

		userDataManager.SetProjectData(AutomaticTraceRoutingSettingsKey, settings);
	}
}
