using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data;

public readonly partial struct MergeInitializationNotifications
{
	/// <summary>
	/// Scans linearly; the list holds at most one entry per level, and a level with no
	/// notifications is not in it.
	/// </summary>
	bool TryGetNotifications(MergeNotificationLevel notificationLevel, out ConstantList<string> notifications)
	{
		for (var i = 0; i < _notificationsByLevel.Count; i++)
		{
			var notificationsOfSpecifiedLevel = _notificationsByLevel[i];
			if (notificationsOfSpecifiedLevel.Level == notificationLevel)
			{
				notifications = notificationsOfSpecifiedLevel.Notifications;
				return true;
			}
		}

		notifications = default;
		return false;
	}
}
