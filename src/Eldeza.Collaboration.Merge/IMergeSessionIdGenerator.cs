using Eldeza.Collaboration.Merge.Data;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Gives each new merge session its id.
/// </summary>
internal interface IMergeSessionIdGenerator
{
    MergeSessionId Generate();
}
