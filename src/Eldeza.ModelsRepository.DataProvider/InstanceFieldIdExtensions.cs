using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Conversions of <see cref="InstanceFieldId"/>.
/// </summary>
public static class InstanceFieldIdExtensions
{
    /// <summary>
    /// The field of the family's data object, without the family's context.
    /// </summary>
    public static RepositoryObjectFieldId GetRepositoryObjectFieldId(this InstanceFieldId instanceFieldId) =>
        new(instanceFieldId.FamilyId.DataObjectId, instanceFieldId.DataFieldId);

    /// <summary>
    /// The field at each level of its context, from the family's own level (empty context, depth 0) to the field
    /// itself: the level at depth d holds the d bottom parents of the context.
    /// </summary>
    public static IEnumerable<InstanceFieldId> GetRootPath(this InstanceFieldId instanceFieldId)
    {
        ContextPath path = instanceFieldId.FamilyId.ContextId.RootPathId;
        for (int depth = 0; depth <= path.Length; depth++)
        {
            var contextId = InstanceContextId.FromPath(path.Skip(path.Length - depth));
            yield return new InstanceFieldId(new FamilyId(instanceFieldId.FamilyId.DataObjectId, contextId), instanceFieldId.DataFieldId);
        }
    }
}
