using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Cloning.Data;

/// <summary>
/// Asks the user how to reimport objects whose copies stand deprecated in the destination.
/// </summary>
public interface IReimportStrategyRequester
{
    /// <summary>
    /// The chosen strategy, the empty map when there was nothing to ask, or null when the user declined.
    /// </summary>
    ReimportStrategyMap? TryRequestReimportStrategyMap(ConstantList<ImportedObjectRelationsTreeNodeWithConflicts> roots);
}
