using System.Threading;
using System.Threading.Tasks;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.AutomaticTraceRouting;

/// <summary>
/// Finds automatic routes between two terminal connections.
/// </summary>
public interface IConcurrentAutomaticTraceRoutesProvider
{
    /// <summary>
    /// Returns at most the asked number of routes made of the allowed straight elements and the given joint
    /// elements; none when no route exists or the search is cancelled.
    /// </summary>
    Task<ConstantList<AutomaticTraceRoute>> ProvideRoutesAsync(AutomaticTraceRouteTerminalConnections terminalConnections,
        AutomaticTraceRoutesParameters traceRoutesParameters, IRoutedProductFilter straightElementsFilter,
        ConstantSet<ProductId> availableJointElementIds, CancellationToken cancellationToken);
}
