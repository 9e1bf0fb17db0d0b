/*
 * The outcome of starting a merge: a session id on success and notifications in both cases.
 */
namespace Eldeza.Collaboration.Merge.Data;

public readonly struct MergeInitializationResult
{
	readonly MergeSessionId? _sessionId;

	MergeInitializationResult(MergeInitializationNotifications notifications, MergeSessionId? sessionId)
	{
		Notifications = notifications;
		_sessionId = sessionId;
	}

	/// <summary>
	/// Failure is marked only by the missing session id, so a success can still carry warnings or
	/// errors.
	/// </summary>
	public bool IsFailed
		=> _sessionId is null;

	public MergeInitializationNotifications Notifications { get; }

	public MergeSessionId SessionId
	{
		get
		{
			// Throws when the result is failed, so check IsFailed before reading SessionId.
			Guard.ThrowIf.Field.IsNull(_sessionId);
			return _sessionId.Value;
		}
	}

	public static MergeInitializationResult Failed(MergeInitializationNotifications notifications)
		=> new(notifications, null);

	public static MergeInitializationResult Succeed(MergeSessionId sessionId, MergeInitializationNotifications notifications)
		=> new(notifications, sessionId);
}
