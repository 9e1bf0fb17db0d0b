/*
 * Adds a straight ventilation element to a product once the two connections pass the shared
 * coaxial check, and otherwise returns that check's failure as is. Placement, length and
 * equivalent diameter are written as formula strings that refer to the connections' graphic models
 * and connection point.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

/// <summary>
/// Builds a straight element between two coaxial points. It implements
/// IVentilationLinearEquipmentCreator, not the general creator interface.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationLinearEquipmentCreator : IVentilationLinearEquipmentCreator, IVentilationEquipmentCreator
{
    public VentilationEquipmentType EquipmentType => VentilationEquipmentType.LinearElement;

    public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections, EquipmentCreationParameters parameters)
    {
        // Only product and connections are guarded, because parameters is never read here, so a
        // null parameters is accepted.
        ThrowIf.Argument.IsNull(product, nameof(product));
        ThrowIf.Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));

        // This shared check must pass before connections[0] and [1] are read.
        if (!connections.CheckConsistencyForEquipmentWithTwoCoaxialPoints(out var result))
        {
            return result;
        }

        var first = connections[0];
        var second = connections[1];
        // Equivalent diameter is the hydraulic diameter, 4 × Area / Perimeter, taken from the
        // first connection's profile alone. For a 0.4 × 0.2 m rectangle that gives 4 × 0.08 / 1.2
        // ≈ 0.267 m.
        product.GetOrAddFamily<ILinearVentilationEquipment>()
            .EditableFacade()
            .SetFormulaValue(
                x => x.Transformation,
                first.GraphicModel.AsPresence(),
                graphicModel => $"{graphicModel.Transformation} * RotateOnPiAroundYAxis()")
            .SetFormulaValue(
                x => x.Length,
                first.GraphicModel.AsPresence(),
                second.GraphicModel.AsPresence(),
                (firstGraphicModel, secondGraphicModel) => $"Distance(GetTranslation({firstGraphicModel.Transformation}), GetTranslation({secondGraphicModel.Transformation}))")
            .SetFormulaValue(
                x => x.EquivalentDiameter,
                first.Connection.AsPresence(),
                point => $"4 * (Area({point.Profile}, {point.Width}, {point.Height}) / Perimeter({point.Profile}, {point.Width}, {point.Height}))");

        // Success carries no output value; the only effect is on the product's family.
        return FallibleCommandOutput.Success();
    }
}
