/*
 * Turns a product into a diffuser between two connection points. Create first validates the pair
 * through CheckConnectionsConsistencyForDiffuser, and only when that passes does it attach the
 * diffuser family. It then binds the family's placement, length and both end diameters to formulas
 * over the connections' graphic models and connection points. EquipmentType lets callers pick this
 * creator among other IVentilationEquipmentCreator implementations.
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

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationDiffuserCreator : IVentilationEquipmentCreator
{
    public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Diffuser;

    public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections, EquipmentCreationParameters parameters)
    {
        // parameters is never read by this creator, so only product and connections are guarded.
        Argument.IsNull(product, nameof(product));
        Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));
        // A failed check returns its own failure output unchanged, and the product is not edited.
        if (!CheckConnectionsConsistencyForDiffuser(connections, out var result))
        {
            return result;
        }

        var firstConnection = connections[0];
        var secondConnection = connections[1];
        // Placement is the first point's transformation turned by pi about its Y axis, and length
        // is the straight distance between both origins. Each end diameter is four times Area over
        // Perimeter of that end's profile; for example, a 0.2 by 0.2 square whose area is 0.04 and
        // perimeter 0.8 gives 4 * 0.04 / 0.8 = 0.2.
        product.GetOrAddFamily<IDiffuserVentilationEquipment>()
            .EditableFacade()
            .SetFormulaValue(
                x => x.Transformation,
                firstConnection.GraphicModel.AsPresence(),
                graphicModel => $"{graphicModel.Transformation} * RotateOnPiAroundYAxis()")
            .SetFormulaValue(
                x => x.Length,
                firstConnection.GraphicModel.AsPresence(),
                secondConnection.GraphicModel.AsPresence(),
                (firstGraphicModel, secondGraphicModel) => $"Distance(GetTranslation({firstGraphicModel.Transformation}), GetTranslation({secondGraphicModel.Transformation}))")
            .SetFormulaValue(
                x => x.FirstEndEquivalentDiameter,
                firstConnection.Connection.AsPresence(),
                point => $"4 * (Area({point.Profile}, {point.Width}, {point.Height}) / Perimeter({point.Profile}, {point.Width}, {point.Height}))")
            .SetFormulaValue(
                x => x.SecondEndEquivalentDiameter,
                secondConnection.Connection.AsPresence(),
                point => $"4 * (Area({point.Profile}, {point.Width}, {point.Height}) / Perimeter({point.Profile}, {point.Width}, {point.Height}))");

        return FallibleCommandOutput.Success();
    }

    private static bool CheckConnectionsConsistencyForDiffuser(ReadOnlyList<EquipmentConnection> connections, out IFallibleCommandOutput<EmptyOutput> result)
    {
        // Checks stop at the first failure: exactly two points, then different positions, then
        // coaxial with opposite directions. connections[0] and connections[1] are indexed only
        // after the count check has passed.
        if (!connections.IsConnectionCountConsistency(2, out result))
        {
            return false;
        }

        if (!connections.AllConnectionsWithDifferentPositions(out result))
        {
            return false;
        }

        return connections[0].IsCoaxialAndReversedWith(connections[1], out result);
    }
}
