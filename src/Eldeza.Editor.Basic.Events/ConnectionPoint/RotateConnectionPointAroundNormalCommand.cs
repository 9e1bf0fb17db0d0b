using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.ConnectionPoint;

/// <summary>
/// Rotates a connection point instance by the given angle about its normal.
/// </summary>
public sealed class RotateConnectionPointAroundNormalCommand : IConnectionPointTransformationCommand
{
    /// <summary>
    /// Creates the command for the given connection point instance and angle.
    /// </summary>
    /// <param name="connectionPointId">The connection point instance.</param>
    /// <param name="angle">The rotation angle about the normal.</param>
    public RotateConnectionPointAroundNormalCommand(ProductInstanceId connectionPointId, Angle angle)
    {
        ConnectionPointId = connectionPointId;
        Angle = angle;
    }

    /// <inheritdoc/>
    public ProductInstanceId ConnectionPointId { get; }

    /// <summary>
    /// The rotation angle about the normal.
    /// </summary>
    public Angle Angle { get; }

    /// <inheritdoc/>
    public string Name => Strings.RotateConnectionPointAroundNormalCommand;
}
