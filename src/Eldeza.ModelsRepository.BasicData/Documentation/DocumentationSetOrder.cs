/*
 * Keeps, for each documentation subtype, that subtype's views in sorted order, and works out a new
 * order when one view moves one place up or down within its subtype. DocumentationSetOrderBuilder
 * collects each view with its subtype and position, files it under a key made from the position
 * and the view's data object id, and Build hands both maps to the order object. Moves never change
 * the stored order. Instead they return a new list of the subtype's views with the moved view
 * swapped against its neighbour.
 */
#nullable enable

using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

public sealed partial class DocumentationSetOrder
{
  private readonly ConstantDictionary<ViewId, DocumentationSubtype> _subtypesByView;
  private readonly ConstantDictionary<DocumentationSubtype, SortedList<DocumentationSetOrderKey, ViewId>> _viewsBySubtype;


  internal DocumentationSetOrder(
    ConstantDictionary<ViewId, DocumentationSubtype> subtypesByView,
    ConstantDictionary<DocumentationSubtype, SortedList<DocumentationSetOrderKey, ViewId>> viewsBySubtype )
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized( subtypesByView.IsValid );
    Guard.ThrowIf.Argument.IsStructNotInitialized( viewsBySubtype.IsValid );

    _subtypesByView = subtypesByView;
    _viewsBySubtype = viewsBySubtype;
  }


  public bool IsFirstInSubtype( ViewId viewId ) => TryFindInSubtype( viewId, out _, out var viewIndex ) && viewIndex == 0;


  public bool IsLastInSubtype( ViewId viewId ) => TryFindInSubtype( viewId, out var viewsInSubtype, out var viewIndex ) && viewIndex == viewsInSubtype.Count - 1;


  public bool TryMoveUp( ViewId viewId, out ConstantList<ViewId> newSubtypeOrder ) => TrySwapWithNeighbour( viewId, -1, out newSubtypeOrder );


  public bool TryMoveDown( ViewId viewId, out ConstantList<ViewId> newSubtypeOrder ) => TrySwapWithNeighbour( viewId, 1, out newSubtypeOrder );


  /// <summary>
  /// Step is -1 for up, toward index 0, and 1 for down. A view not found in any subtype, or one
  /// already at that end of its list, yields false and an empty list. For example, with four views
  /// and the view at index 2, step -1 gives neighbour index 1, and the returned list holds the same
  /// four views with entries 1 and 2 swapped.
  /// </summary>
  private bool TrySwapWithNeighbour( ViewId viewId, int step, out ConstantList<ViewId> newSubtypeOrder )
  {
    if( !TryFindInSubtype( viewId, out var viewsInSubtype, out var viewIndex )
        || viewIndex + step < 0
        || viewIndex + step >= viewsInSubtype.Count )
    {
      newSubtypeOrder = ConstantList<ViewId>.Empty;
      return false;
    }

    var neighbourIndex = viewIndex + step;
    var newOrder = ConstantList.CreateBuilder( viewsInSubtype.Values );
    newOrder[ viewIndex ] = newOrder[ neighbourIndex ];
    newOrder[ neighbourIndex ] = viewId;
    newSubtypeOrder = newOrder.MoveToConstant();

    return true;
  }
}

public sealed class DocumentationSetOrderBuilder
{
  public void Add( ViewId viewId, DocumentationSubtype subtype, int position )
  {
    _subtypesByView.Add( viewId, subtype );
    // SortedList keeps each subtype's views ordered by key as they are added, and adding a key
    // that subtype already holds throws.
    _viewsBySubtype
      .GetOrAdd( subtype, () => new SortedList<DocumentationSetOrderKey, ViewId>() )
      .Add( new DocumentationSetOrderKey( position, viewId.DataObjectId.Id ), viewId );
  }


  public DocumentationSetOrder Build() => new( _subtypesByView.MoveToConstant(), _viewsBySubtype.MoveToConstant() );


  private ConstantDictionary<ViewId, DocumentationSubtype>.Builder _subtypesByView = ConstantDictionary.CreateBuilder<ViewId, DocumentationSubtype>();
  private ConstantDictionary<DocumentationSubtype, SortedList<DocumentationSetOrderKey, ViewId>>.Builder _viewsBySubtype = ConstantDictionary.CreateBuilder<DocumentationSubtype, SortedList<DocumentationSetOrderKey, ViewId>>();
}
