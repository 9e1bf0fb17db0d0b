/*
 * Describes one clip-reference link from a source view. It holds the transformation, the content
 * transformation and the family id of the clip reference, and the record struct compares all four
 * for equality.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences;

public readonly record struct ViewClipReferenceEdge(
  ViewId SourceViewId,
  TransformationMatrix Transformation,
  TransformationMatrix ContentTransformation,
  FamilyId ClipReferenceFamilyId);
