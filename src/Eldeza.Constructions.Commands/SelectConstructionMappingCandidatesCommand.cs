/*
 * Defines a query command that takes a destination product, a view and a product to map. It yields
 * an optional ConstructionMappingResolution, which is None when no resolution applies, and it
 * reads its Name from the localized resources.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Constructions.Commands.Resources;

namespace Eldeza.Constructions.Commands;

public sealed class SelectConstructionMappingCandidatesCommand :
    IRepositoryCommand<Optional<ConstructionMappingResolution>>
{
    public SelectConstructionMappingCandidatesCommand(
        ModelId destinationProductId,
        ViewId viewId,
        ModelId productToMapId)
    {
        // No argument is validated here, unlike most commands in this namespace.
        DestinationProductId = destinationProductId;
        ViewId = viewId;
        ProductToMapId = productToMapId;
    }

    public string Name => Strings.SelectConstructionMappingCandidatesCommand;

    public ModelId DestinationProductId { get; }

    public ViewId ViewId { get; }

    public ModelId ProductToMapId { get; }
}
