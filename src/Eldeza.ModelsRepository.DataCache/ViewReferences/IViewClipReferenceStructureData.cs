using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences;

/// <summary>
/// A host view's outgoing clip reference edges: the source views its clips show and where they are placed.
/// </summary>
public interface IViewClipReferenceStructureData
{
    /// <summary>
    /// The host view's edges, one a clip reference; a view without clips has no entry.
    /// </summary>
    ConstantList<ViewClipReferenceEdge> Edges { get; }
}
