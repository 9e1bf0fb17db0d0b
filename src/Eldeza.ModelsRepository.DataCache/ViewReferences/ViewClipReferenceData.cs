/*
 * Captures a view clip reference for the data cache. Source view, both transformations, base
 * contour and height are read from the facade in the constructor, and the facade is not kept. The
 * grips and the target view's cyclic dependencies stay as cache entries. InnerCacheEntries yields
 * each grip, then the dependencies entry when it is present.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences;

public sealed class ViewClipReferenceData : IViewClipReferenceData, IDataWithInnerEntries
{
  public ViewClipReferenceData(
    IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
    IDataCacheEntry<IViewClipReferenceCyclicDependenciesData> targetViewCyclicDependencies,
    IViewClipReference facade)
  {
    // Grips and facade are checked, but the cyclic dependencies entry is not checked and may be
    // null.
    Precondition.Require(grips);
    Precondition.Require(facade);

    Grips = grips;
    TargetViewCyclicDependencies = targetViewCyclicDependencies;
    SourceViewId = facade.SourceViewId;
    Transformation = facade.Transformation;
    ContentTransformation = facade.ContentTransformation;
    // The contour is held as a ConstantList, the type BaseContour exposes.
    BaseContour = facade.BaseContour.ToConstantList();
    Height = facade.Height;
  }

  public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }

  public IDataCacheEntry<IViewClipReferenceCyclicDependenciesData> TargetViewCyclicDependencies { get; }

  /// <summary>
  /// Lazy iterator: each enumeration reads Grips and the dependencies property again.
  /// </summary>
  public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
  {
    get
    {
      foreach (IDataCacheEntry<GripGroup> grip in Grips)
      { yield return grip; }

      // Skips the dependencies entry when it is null, so no null entry is yielded.
      if(TargetViewCyclicDependencies is not null)
      { yield return TargetViewCyclicDependencies; }
    }
  }

  public ViewId SourceViewId { get; }

  public TransformationMatrix Transformation { get; }

  public TransformationMatrix ContentTransformation { get; }

  public ConstantList<Position3D> BaseContour { get; }

  public Length Height { get; }
}
