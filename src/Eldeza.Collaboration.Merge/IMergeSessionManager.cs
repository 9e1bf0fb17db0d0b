namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Holds the one active merge session of a project.
/// </summary>
internal interface IMergeSessionManager
{
    bool HasActiveSession { get; }

    /// <summary>
    /// The active session; throws when there is none.
    /// </summary>
    IMergeSession Session { get; }

    void StartNewSession(MergeSessionConfiguration sessionConfiguration);

    void EndSession();
}
