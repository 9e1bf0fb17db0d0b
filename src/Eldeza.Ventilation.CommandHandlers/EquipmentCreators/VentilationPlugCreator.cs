/*
 * Adds a plug to a product from exactly one connection. After the argument guards and a
 * connection-count check, it gets or adds the plug family, ties the plug's transformation and
 * equivalent diameter to that one connection, and reports success.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common;
using Prisarix.Common.Extensions;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationPlugCreator : IVentilationEquipmentCreator
{
  public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Plug;

  public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections,
    EquipmentCreationParameters parameters)
  {
    Guard.ThrowIf.Argument.IsNull(product);
    Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid);

    // If the count check fails, its failure output is returned as is and the product is not
    // changed.
    if (!EquipmentConnectionExtensions.IsConnectionCountConsistency(connections, 1, out var errorResult))
    {
      return errorResult;
    }

    var connection = connections.First();

    // The transformation follows the connection's graphic model. The equivalent diameter is the
    // formula text 4 * (Area / Perimeter) over the connection point's profile, width and height;
    // for area 0.02 and perimeter 0.6 it yields 4 * 0.02 / 0.6 ≈ 0.133.
    product.GetOrAddFamily<IPlugVentilationEquipment>()
      .EditableFacade()
      .SetValueDependent(x => x.Transformation, connection.GraphicModel, graphicModel => graphicModel.Transformation)
      .SetFormulaValue(x => x.EquivalentDiameter, connection.Connection.AsPresence(),
        point => string.Format("4 * (Area({0}, {1}, {2}) / Perimeter({3}, {4}, {5}))",
          new object[] { point.Profile, point.Width, point.Height, point.Profile, point.Width, point.Height }));

    return FallibleCommandOutput.Success();
  }
}
