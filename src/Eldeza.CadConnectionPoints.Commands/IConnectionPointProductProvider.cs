using System.Collections.Generic;
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadConnectionPoints.Commands;

/// <summary>
/// Asks the user which component with a connection point option to use.
/// </summary>
public interface IConnectionPointProductProvider
{
    /// <summary>
    /// The chosen component's id, or null when there is none to choose from, the user cancels or
    /// selects nothing.
    /// </summary>
    CadTask<ModelId?> TryGetConnectionPointProductIdAsync(CadCommandEnvironmentProvider provider, ModelId targetProductId);

    /// <summary>
    /// The component chosen for each sketch name; empty when there is none to choose from or the
    /// user cancels.
    /// </summary>
    CadTask<IReadOnlyDictionary<string, ModelId>> GetConnectionPointProductIdsForSketchesAsync(CadCommandEnvironmentProvider provider, ModelId targetProductId, IReadOnlyList<string> sketchNames);
}
