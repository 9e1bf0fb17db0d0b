using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

/// <summary>
/// Adds the ventilation equipment of one kind to a product, placed by its connection points.
/// </summary>
internal interface IVentilationEquipmentCreator
{
    /// <summary>
    /// The kind of equipment this creator adds.
    /// </summary>
    VentilationEquipmentType EquipmentType { get; }

    IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections,
        EquipmentCreationParameters parameters);
}
