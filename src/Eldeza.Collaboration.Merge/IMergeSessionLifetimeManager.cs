using Eldeza.Container;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Opens and closes the lifetime a merge session and its states live in.
/// </summary>
internal interface IMergeSessionLifetimeManager
{
    bool HasActiveLifetime { get; }

    ILifetime SessionLifetime { get; }

    void BeginLifetime();

    void EndLifetime();
}
