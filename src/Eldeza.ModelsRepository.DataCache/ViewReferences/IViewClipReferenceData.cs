using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences;

/// <summary>
/// A placed view clip's drawable data: the source view it shows, where and how its content is placed, its footprint.
/// </summary>
public interface IViewClipReferenceData : IDrawableFamilyData
{
    /// <summary>
    /// The target view's cyclic dependencies entry, when the clip has one.
    /// </summary>
    IDataCacheEntry<IViewClipReferenceCyclicDependenciesData> TargetViewCyclicDependencies { get; }

    /// <summary>
    /// The view the clip shows.
    /// </summary>
    ViewId SourceViewId { get; }

    /// <summary>
    /// The clip's placement in the host view.
    /// </summary>
    TransformationMatrix Transformation { get; }

    /// <summary>
    /// The placement of the source view's content inside the clip.
    /// </summary>
    TransformationMatrix ContentTransformation { get; }

    /// <summary>
    /// The clip's footprint contour.
    /// </summary>
    ConstantList<Position3D> BaseContour { get; }

    /// <summary>
    /// The clip's height.
    /// </summary>
    Length Height { get; }
}
