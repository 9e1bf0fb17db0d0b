/*
 * Collects error and warning messages one at a time and groups them by level, then freezes them
 * into MergeInitializationNotifications. Each level gets its own message builder the first time a
 * message of that level is added. Build turns every per-level builder into a constant list. The
 * static Build overload skips collecting and wraps a single message.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data;

public struct MergeInitializationNotificationsBuilder
{
    /// <summary>
    /// Holds one entry per distinct level, in the order each level was first used.
    /// </summary>
    ConstantList<MergeInitializationNotificationsOfSpecifiedLevelBuilder>.Builder _specifiedLevelBuilders =
        ConstantList.CreateBuilder<MergeInitializationNotificationsOfSpecifiedLevelBuilder>(0);

    /// <summary>
    /// Declared explicitly because C# requires a struct with a field initializer to have an
    /// explicit constructor.
    /// </summary>
    public MergeInitializationNotificationsBuilder()
    { }

    public void AddError(string error)
	{
		Guard.ThrowIf.Argument.IsNull(error);
		AddNotification(MergeNotificationLevel.Error, error);
	}

	public void AddWarning(string warning)
	{
		Guard.ThrowIf.Argument.IsNull(warning);
		AddNotification(MergeNotificationLevel.Warning, warning);
	}

	/// <summary>
	/// Makes one entry per level, in first-use order. For example, AddWarning("a"), AddError("b"),
	/// AddWarning("c") give Warning with a and c, then Error with b.
	/// </summary>
	public MergeInitializationNotifications Build()
	{
		var notificationsBuilder = ConstantList.CreateBuilder<MergeInitializationNotificationsOfSpecifiedLevel>(_specifiedLevelBuilders.Count);
		for (var i = 0; i < _specifiedLevelBuilders.Count; i++)
		{
			var (level, notificationsOfSpecifiedLevelBuilder) = _specifiedLevelBuilders[i];
			var notificationsOfSpecifiedLevel = new MergeInitializationNotificationsOfSpecifiedLevel(level, notificationsOfSpecifiedLevelBuilder.MoveToConstant());
			notificationsBuilder.Add(notificationsOfSpecifiedLevel);
		}

		return new(notificationsBuilder.MoveToConstant());
    }

    /// <summary>
    /// Builds a result that holds exactly one level with exactly one message.
    /// </summary>
    public static MergeInitializationNotifications Build(string notification, MergeNotificationLevel notificationLevel)
    {
        Guard.ThrowIf.Argument.IsNull(notification);

        return new(
            ConstantList.Create(
                new MergeInitializationNotificationsOfSpecifiedLevel(
                    notificationLevel,
                    ConstantList.Create(notification))));
    }

	void AddNotification(MergeNotificationLevel notificationLevel, string notification)
		=> GetOrAddSpecifiedLevelBuilder(notificationLevel).NotificationsBuilder.Add(notification);

	/// <summary>
	/// A linear search keeps levels unique; a new builder is added only when no entry has a
	/// matching Level.
	/// </summary>
	MergeInitializationNotificationsOfSpecifiedLevelBuilder GetOrAddSpecifiedLevelBuilder(MergeNotificationLevel notificationLevel)
	{
		for (var i = 0; i < _specifiedLevelBuilders.Count; i++)
		{
			var builder = _specifiedLevelBuilders[i];
			if (builder.Level == notificationLevel)
				return builder;
		}

		var newBuilder = new MergeInitializationNotificationsOfSpecifiedLevelBuilder(notificationLevel, ConstantList.CreateBuilder<string>(0));
		_specifiedLevelBuilders.Add(newBuilder);

		return newBuilder;
	}

	readonly record struct MergeInitializationNotificationsOfSpecifiedLevelBuilder(
		MergeNotificationLevel Level,
		ConstantList<string>.Builder NotificationsBuilder);
}
