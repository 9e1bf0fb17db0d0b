namespace Eldeza.Api.CollaborationRepository;

/// <summary>
/// Contains result of a repository publish operation.
/// </summary>
public sealed class PublishResult
{
	/// <summary>
	/// Creates new instance of <see cref="PublishResult"/>.
	/// </summary>
	/// <param name="state">Controller status after the operation.</param>
	/// <param name="changesCount">Amount of committed changes.</param>
	public PublishResult(PublishState state, int changesCount)
	{
		// The change count is stored as given, without a range check.
		State = state;
		ChangesCount = changesCount;
	}

	/// <summary>
	/// Controller status after the operation.
	/// </summary>
	public PublishState State { get; }

	/// <summary>
	/// Amount of committed changes.
	/// </summary>
	public int ChangesCount { get; }
}
