using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands.Resources;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Ventilation.Commands;

/// <summary>
/// Adds the ventilation equipment of one kind to a product, placed by the connection points picked for it, in the
/// order the kind expects them.
/// </summary>
public sealed class CreateVentilationEquipmentCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public CreateVentilationEquipmentCommand(
        ModelId hostTopObjectModelId,
        ConstantList<ProductInstanceId> connectionPoints,
        VentilationEquipmentType equipmentType,
        EquipmentCreationParameters equipmentCreationParameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionPoints.IsValid, nameof(connectionPoints));
        Guard.ThrowIf.Argument.IsNull(equipmentCreationParameters, nameof(equipmentCreationParameters));

        HostTopObjectModelId = hostTopObjectModelId;
        ConnectionPoints = connectionPoints;
        EquipmentType = equipmentType;
        EquipmentCreationParameters = equipmentCreationParameters;
    }

    /// <summary>
    /// The product the equipment is added to.
    /// </summary>
    public ModelId HostTopObjectModelId { get; }

    /// <summary>
    /// The instances holding the connection points the equipment is placed by.
    /// </summary>
    public ConstantList<ProductInstanceId> ConnectionPoints { get; }

    public VentilationEquipmentType EquipmentType { get; }

    public EquipmentCreationParameters EquipmentCreationParameters { get; }

    public string Name => Strings.CreateVentilationEquipmentCommand;
}
