#nullable enable

using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

public sealed partial class DocumentationSetOrder
{
  /// <summary>
  /// Finds the views of the view's subtype, in order, and the view's index among them; false for a view
  /// not in any subtype.
  /// </summary>
  private bool TryFindInSubtype(
    ViewId viewId,
    [MaybeNullWhen( false )] out SortedList<DocumentationSetOrderKey, ViewId> viewsInSubtype,
    out int viewIndex )
  {
    if( !_subtypesByView.TryGetValue( viewId, out var subtype ) )
    {
      viewsInSubtype = null;
      viewIndex = -1;
      return false;
    }

    viewsInSubtype = _viewsBySubtype[ subtype ];
    viewIndex = viewsInSubtype.IndexOfValue( viewId );
    return true;
  }
}
