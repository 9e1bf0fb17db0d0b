#nullable enable

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

public sealed partial class DocumentationSetOrder
{
  /// <summary>
  /// Whether the view is in the order, in any subtype.
  /// </summary>
  public bool Contains( ViewId viewId ) => _subtypesByView.ContainsKey( viewId );
}
