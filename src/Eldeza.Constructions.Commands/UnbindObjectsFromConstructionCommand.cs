/*
 * Defines a fallible command that unbinds a set of objects from their construction. On success it
 * yields EmptyOutput, and its Name comes from the localized strings.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Constructions.Commands.Resources;

namespace Eldeza.Constructions.Commands;

public sealed class UnbindObjectsFromConstructionCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public UnbindObjectsFromConstructionCommand(ConstantSet<ProductInstanceId> objectToUnbindIds)
    {
        // A set whose IsValid is false throws here, but an empty set is allowed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectToUnbindIds.IsValid, nameof(objectToUnbindIds));

        ObjectToUnbindIds = objectToUnbindIds;
    }

    public string Name => Strings.UnbindObjectsFromConstructionCommand;

    public ConstantSet<ProductInstanceId> ObjectToUnbindIds { get; }
}
