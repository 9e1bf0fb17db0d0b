using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences;

/// <summary>
/// A source view's clip references: the clips, in host views, that show it; a view no clip shows has no entry.
/// </summary>
public interface ISourceViewClipReferencesData
{
    /// <summary>
    /// The clips that show the source view, each with the host view it is placed in.
    /// </summary>
    ConstantList<ViewReferenceByViewClip> Clips { get; }
}
