/*
 * Declares lookups of a product instance's layer name in a view. The overridden name also depends
 * on whether the document is 2D, and the other is user-defined. Each out name may be null on
 * false.
 */
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentProductInstanceLayerProvider
{
  bool TryGetOverridenLayerName(
    ProductInstanceId productInstanceId,
    ViewId viewId,
    bool is2DDocument,
    [MaybeNullWhen(false)] out string layerName);

  bool TryGetUserDefinedLayerName(
    ProductInstanceId productInstanceId,
    ViewId viewId,
    [MaybeNullWhen(false)] out string layerName);
}
