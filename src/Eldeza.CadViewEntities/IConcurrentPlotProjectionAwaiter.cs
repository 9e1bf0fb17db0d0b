using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Lets a plotted or exported view wait until its plot projection is built.
/// </summary>
public interface IConcurrentPlotProjectionAwaiter
{
    /// <summary>
    /// Waits for the view's plot projection, when one is being built, and gives its provider.
    /// </summary>
    IConcurrentProjectionProvider WaitProjectionAndGetProvider(ViewId viewId);
}
