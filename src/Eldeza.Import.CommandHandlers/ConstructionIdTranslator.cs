using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers;

/// <summary>
/// Moves the id of a construction in the tree of an instance's own product into the host's tree, where the
/// instance's root construction is replaced by a construction of the host.
/// </summary>
internal static class ConstructionIdTranslator
{
    /// <summary>
    /// The id of <paramref name="constructionId"/> (an inner id of <paramref name="instanceWithTreeId"/>, whose first
    /// step below the instance is the instance's root construction) under <paramref name="rootReplacementId"/> instead.
    /// </summary>
    public static ProductInstanceId TranslateUnderReplacedRoot(ProductInstanceId instanceWithTreeId, ProductInstanceId rootReplacementId,
        ProductInstanceId constructionId)
    {
        var instancePathLength = instanceWithTreeId.ToContextId().Length;
        var path = constructionId.ContextId.RootPathId;

        // The root construction itself becomes its replacement.
        if (path.Length <= instancePathLength)
        {
            return rootReplacementId;
        }

        var underRoot = new ProductInstanceId(constructionId.DataObjectId, InstanceContextId.FromPath(path.Skip(instancePathLength + 1)));
        return underRoot.AppendToTop(rootReplacementId.ToContextId());
    }
}
