/*
 * A read-only set of notifications from merge initialization, grouped into one list of messages
 * per level.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data;

public readonly partial struct MergeInitializationNotifications
{
    readonly ConstantList<MergeInitializationNotificationsOfSpecifiedLevel> _notificationsByLevel;

	internal MergeInitializationNotifications(ConstantList<MergeInitializationNotificationsOfSpecifiedLevel> notificationsByLevel)
	{
		// Rejects a default, uninitialized list, so the lookups below always have a real list to
		// search.
		Guard.ThrowIf.Argument.IsStructNotInitialized(notificationsByLevel.IsValid, nameof(notificationsByLevel));
		_notificationsByLevel = notificationsByLevel;
	}

	/// <summary>
	/// True only when an entry at the Error level is found; warnings alone leave this false.
	/// </summary>
	public bool ContainsErrors
		=> TryGetErrors(out _);

	public bool TryGetWarnings(out ConstantList<string> warnings)
		=> TryGetNotifications(MergeNotificationLevel.Warning, out warnings);

	public bool TryGetErrors(out ConstantList<string> errors)
		=> TryGetNotifications(MergeNotificationLevel.Error, out errors);
}
