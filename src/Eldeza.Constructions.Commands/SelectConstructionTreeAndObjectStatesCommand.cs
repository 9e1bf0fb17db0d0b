/*
 * Defines a fallible query for a host product and a set of object ids. It returns
 * ConstructionTreeAndObjectStates, and its Name comes from the localized strings.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Constructions.Commands.Resources;

namespace Eldeza.Constructions.Commands;

public sealed class SelectConstructionTreeAndObjectStatesCommand
    : IFallibleRepositoryCommand<ConstructionTreeAndObjectStates>
{
    public SelectConstructionTreeAndObjectStatesCommand(
        ModelId hostProductId,
        ConstantSet<ProductInstanceId> objectIds)
    {
        // Only the set struct is checked. An empty set is accepted, and the host id is stored
        // unchecked.
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectIds.IsValid, nameof(objectIds));

        HostProductId = hostProductId;
        ObjectIds = objectIds;
    }

    public string Name => Strings.SelectConstructionTreeAndObjectStatesCommand;

    public ModelId HostProductId { get; }

    public ConstantSet<ProductInstanceId> ObjectIds { get; }
}
