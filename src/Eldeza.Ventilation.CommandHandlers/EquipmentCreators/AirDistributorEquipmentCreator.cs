/*
 * Builds air distributor equipment on a product from exactly one connection point. It rejects any
 * other connection count with the failure output shared by the connection checks. It then gets or
 * adds the air distributor family on the product and edits it through its facade. Success is
 * returned only after the transformation and the equivalent diameter formula are set.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class AirDistributorEquipmentCreator : IVentilationEquipmentCreator
{
    public Ventilation.Commands.VentilationEquipmentType EquipmentType => Ventilation.Commands.VentilationEquipmentType.AirDistributor;
    #region Implementation of IVentilationEquipmentCreator

    public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections, Ventilation.Commands.EquipmentCreationParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));
        // For zero, two or more connections this returns the shared wrong-count failure, which is
        // not null whenever the check fails.
        if(!connections.IsConnectionCountConsistency(1, out var failResult)) return failResult!;
        var connection = connections.First();
        // Transformation follows the graphic model of the connection. The equivalent diameter text
        // is four times area over perimeter, so a 200 by 100 rectangle gives 4*20000/600, about
        // 133.3.
        product.GetOrAddFamily<IAirDistributorEquipment>()
            .EditableFacade()
            .SetValueDependent(x => x.Transformation, connection.GraphicModel, graphicModel => graphicModel.Transformation)
            .SetFormulaValue(x => x.EquivalentDiameter, connection.Connection.AsPresence(), point => $"4 * (Area({point.Profile}, {point.Width}, {point.Height}) / Perimeter({point.Profile}, {point.Width}, {point.Height}))");

        return FallibleCommandOutput.Success();
    }
    #endregion
}
