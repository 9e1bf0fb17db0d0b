namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Moves a product instance id onto another top instance, as Eldeza.Constructions's construction mappings call it on a path through
/// mapped construction trees.
/// </summary>
public static class ProductInstanceIdRebasing
{
    /// <summary>
    /// Replaces the top instance <paramref name="topInstanceId"/> of <paramref name="id"/> by <paramref name="newTopInstanceId"/>:
    /// the instances nested under the old top are kept, placed under the new top (itself possibly nested).
    /// </summary>
    public static ProductInstanceId Rebase(this ProductInstanceId id, ProductInstanceId topInstanceId, ProductInstanceId newTopInstanceId)
    {
        Guard.ThrowIf.Invariant.Failed(id.GetTopInstanceId() == topInstanceId, "The id must lie under the top instance it is rebased from");
        InstanceId newTop = newTopInstanceId.AsUntyped();
        return new ProductInstanceId(id.AsUntyped().ChangeTopId(newTop.DataObjectId).AppendToTop(newTop.ContextId));
    }
}
