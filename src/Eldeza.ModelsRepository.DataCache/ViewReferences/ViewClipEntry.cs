/*
 * Pairs a clip instance Id with the Id of the view it comes from.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences
{
	public readonly record struct ViewClipEntry(InstanceId ClipInstanceId, ViewId SourceViewId);
}
