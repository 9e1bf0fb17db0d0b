/*
 * Turns a product into a fixtures item between two connection points. Create guards its inputs and
 * validates the pair with the shared CheckConsistencyForEquipmentWithTwoCoaxialPoints check. On
 * success it fetches or adds the fixtures family and binds its placement and length to formulas
 * over both graphic models. It mirrors the diffuser creator but sets no end diameters.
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
internal sealed class VentilationFixturesCreator : IVentilationEquipmentCreator
{
    public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Fixtures;

    public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections, EquipmentCreationParameters parameters)
    {
        Argument.IsNull(product, nameof(product));
        Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));

        // The shared check's failure output is returned unchanged, and the product is not edited
        // when it fails.
        if (!connections.CheckConsistencyForEquipmentWithTwoCoaxialPoints(out var result))
        {
            return result;
        }

        var firstConnection = connections[0];
        var secondConnection = connections[1];
        // Placement is the first point's transformation turned by pi about its Y axis. Length is
        // the straight distance between the two origins, so the points' order only affects which
        // end the frame sits on.
        product.GetOrAddFamily<IFixturesVentilationEquipment>()
            .EditableFacade()
            .SetFormulaValue(
                x => x.Transformation,
                firstConnection.GraphicModel.AsPresence(),
                graphicModel => $"{graphicModel.Transformation} * RotateOnPiAroundYAxis()")
            .SetFormulaValue(
                x => x.Length,
                firstConnection.GraphicModel.AsPresence(),
                secondConnection.GraphicModel.AsPresence(),
                (firstGraphicModel, secondGraphicModel) => $"Distance(GetTranslation({firstGraphicModel.Transformation}), GetTranslation({secondGraphicModel.Transformation}))");
        return FallibleCommandOutput.Success();
    }
}
