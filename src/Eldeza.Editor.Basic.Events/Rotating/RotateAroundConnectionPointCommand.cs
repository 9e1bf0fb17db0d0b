/*
 * Packages a product instance, a 3D point and an angle as a fallible repository command with empty
 * output, for rotating that instance around the point.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Rotating;
public sealed class RotateAroundConnectionPointCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public RotateAroundConnectionPointCommand(ProductInstanceId productInstance, Position3D selectedPoint, Angle angle)
    {
        ProductInstance = productInstance;
        SelectedPoint = selectedPoint;
        Angle = angle;
    }

    public ProductInstanceId ProductInstance { get; }
    public Position3D SelectedPoint { get; }
    public Angle Angle { get; }

    /// <summary>
    /// Name is read from localized resources on each access.
    /// </summary>
    public string Name => Strings.RotateAroundConnectionPointCommand;
}
