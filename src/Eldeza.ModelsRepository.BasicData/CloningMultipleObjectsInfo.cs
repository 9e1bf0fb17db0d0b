/*
 * Describes one batch clone: the source objects plus where the copies go. One constructor targets
 * a model only and leaves both view IDs null. The other targets a destination view and takes the
 * destination model from that view's ModelId. SubstituteSourcesWith swaps the sources and keeps
 * every destination field unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData;

public readonly struct CloningMultipleObjectsInfo
{
    /// <summary>
    /// Performs no validation; each public path checks sources before or after chaining here.
    /// </summary>
    private CloningMultipleObjectsInfo(ConstantList<CloneSourceInfo> sources, ModelId destinationProduct,
        ViewId? sourceViewId, ViewId? destinationViewId)
    {
        Sources = sources;
        DestinationProduct = destinationProduct;
        SourceViewId = sourceViewId;
        DestinationViewId = destinationViewId;
    }

    public CloningMultipleObjectsInfo(ConstantList<CloneSourceInfo> sources, ModelId destinationProduct) : this(sources,
        destinationProduct, null, null)
    {
        // Runs after the chained constructor has assigned the fields, rejecting a default,
        // uninitialized source list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, "sources");
    }

    /// <summary>
    /// DestinationProduct is taken from destinationViewId.ModelId, so the model and the view cannot
    /// disagree.
    /// </summary>
    public CloningMultipleObjectsInfo(ConstantList<CloneSourceInfo> sources, ViewId? sourceViewId,
        ViewId destinationViewId) : this(sources, destinationViewId.ModelId, sourceViewId, destinationViewId)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, "sources");
    }

    public ConstantList<CloneSourceInfo> Sources { get; }
    public ModelId DestinationProduct { get; }
    public ViewId? SourceViewId { get; }
    public ViewId? DestinationViewId { get; }

    [Sun(13, "2.3.2", "disabled argument name style")]
    public CloningMultipleObjectsInfo SubstituteSourcesWith(ConstantList<CloneSourceInfo> sources)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, "sources");
        // Goes through the private constructor so the existing view IDs, possibly null, are kept
        // exactly.
        return new CloningMultipleObjectsInfo(sources, DestinationProduct, SourceViewId, DestinationViewId);
    }
}
