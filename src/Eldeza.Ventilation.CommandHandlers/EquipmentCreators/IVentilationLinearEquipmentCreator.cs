using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

/// <summary>
/// Adds the pipe properties of a straight element between two coaxial connection points to a product.
/// </summary>
internal interface IVentilationLinearEquipmentCreator
{
    IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections,
        EquipmentCreationParameters parameters);
}
