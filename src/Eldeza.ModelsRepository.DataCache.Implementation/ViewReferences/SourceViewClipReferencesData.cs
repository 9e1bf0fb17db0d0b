/*
 * Holds one source view's clip references as pushed by the source view collector. The list is
 * checked for validity once in the constructor and then exposed through the get-only Clips.
 */
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences
{
    internal sealed class SourceViewClipReferencesData : ISourceViewClipReferencesData
    {
        public SourceViewClipReferencesData(ConstantList<ViewReferenceByViewClip> clips)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(clips.IsValid, nameof(clips));

            Clips = clips;
        }

        /// <inheritdoc />
        public ConstantList<ViewReferenceByViewClip> Clips { get; }
    }
}
