/*
 * Captures a table reference for the data cache. Source view id, transformation and pagination are
 * read from the facade in the constructor, and the facade itself is not kept. The grip groups and
 * the source view content stay as cache entries, and InnerCacheEntries exposes them to code that
 * works through IDataWithInnerEntries.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataCache.Tables;

public sealed class TableReferenceData : ITableReferenceData, IDataWithInnerEntries
{
  /// <summary>
  /// Private because it is only reached through InnerCacheEntries.
  /// </summary>
  private readonly IDataCacheEntry<TableViewContent> _sourceContentEntry;

  public TableReferenceData(
    IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
    IDataCacheEntry<TableViewContent> sourceContent,
    ITableReference facade)
  {
    Precondition.Require(grips);
    Precondition.Require(sourceContent);
    Precondition.Require(facade);

    Grips = grips;

    _sourceContentEntry = sourceContent;
    SourceViewId = facade.SourceViewId;
    Transformation = facade.Transformation;
    Pagination = facade.ToPagination();
  }

  public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }

  public ViewId SourceViewId { get; }

  public TransformationMatrix Transformation { get; }

  public PlacedTablePagination Pagination { get; }

  /// <summary>
  /// Lazy iterator: each enumeration reads Grips again and yields every grip before the single
  /// source content entry.
  /// </summary>
  public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
  {
    get
    {
      foreach (IDataCacheEntry<GripGroup> grip in Grips)
      { yield return grip; }

      yield return _sourceContentEntry;
    }
  }
}
