/*
 * An immutable list of notification messages that all share one level.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data;

public readonly record struct MergeInitializationNotificationsOfSpecifiedLevel(
    MergeNotificationLevel Level,
    ConstantList<string> Notifications);
