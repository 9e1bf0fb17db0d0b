/*
 * Pairs a clip instance id with the id of the view that hosts it.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences;

public readonly record struct ViewReferenceByViewClip(
  InstanceId ClipInstanceId,
  ViewId HostViewId);
