using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.ConnectionPoint;

/// <summary>
/// Reverses the normal of a connection point instance.
/// </summary>
public sealed class ReverseConnectionPointNormalCommand : IConnectionPointTransformationCommand
{
    /// <summary>
    /// Creates the command for the given connection point instance.
    /// </summary>
    /// <param name="connectionPointId">The connection point instance.</param>
    public ReverseConnectionPointNormalCommand(ProductInstanceId connectionPointId)
    {
        ConnectionPointId = connectionPointId;
    }

    /// <inheritdoc/>
    public ProductInstanceId ConnectionPointId { get; }

    /// <inheritdoc/>
    public string Name => Strings.ReverseConnectionPointNormalCommand;
}
