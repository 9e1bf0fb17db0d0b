/*
 * Hands out merge session ids from a counter that each generator instance holds for as long as it
 * lives.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Collaboration.Merge;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class MergeSessionIdGenerator : IMergeSessionIdGenerator
{
    private int _id;

    /// <summary>
    /// Post-increment returns the current value before advancing it, so the first call yields id 0
    /// and the second yields 1.
    /// </summary>
    public MergeSessionId Generate() => new(_id++);
}
