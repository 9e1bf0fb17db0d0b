using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands.Resources;

namespace Eldeza.Ventilation.Commands;

/// <summary>
/// Draws a linear volume between the connection points of two instances, in the model of the first one's top object;
/// optionally sets up the automatic cutting of a graphic instance and adds the pipe properties along the new volume.
/// </summary>
public sealed class CreateLinearVolumeCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public CreateLinearVolumeCommand(
        ProductInstanceId firstInstanceWithConnectionPoint,
        ProductInstanceId secondInstanceWithConnectionPoint,
        ProductInstanceId? graphicToCut,
        bool addVentilationEquipment)
    {
        FirstInstanceWithConnectionPoint = firstInstanceWithConnectionPoint;
        SecondInstanceWithConnectionPoint = secondInstanceWithConnectionPoint;
        GraphicToCut = graphicToCut;
        AddVentilationEquipment = addVentilationEquipment;
    }

    public ProductInstanceId FirstInstanceWithConnectionPoint { get; }

    public ProductInstanceId SecondInstanceWithConnectionPoint { get; }

    /// <summary>
    /// The graphic instance whose cutting is set up by the new volume; null for none.
    /// </summary>
    public ProductInstanceId? GraphicToCut { get; }

    public bool AddVentilationEquipment { get; }

    public string Name => Strings.CreateLinearVolumeCommand;
}
