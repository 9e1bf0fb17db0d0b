/*
 * Pushes the description of every dummy project command provider into the shared command mapper as
 * soon as an instance is constructed. Nothing is kept or removed afterwards. Its attribute names
 * IApplicationLifetimeTag, where the command registers name IProjectLifetimeTag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadCommands.Implementation.Project;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ProjectCommandDescriptionRegister
{
    private readonly IConcurrentCadCommandMapper _commandMapper;

    public ProjectCommandDescriptionRegister(
        IConcurrentCadCommandMapper commandMapper,
        IReadOnlyList<IConcurrentProjectDummyCadCommandProvider> projectCommandProviders)
    {
        Guard.ThrowIf.Argument.IsNull(commandMapper);
        Guard.ThrowIf.Argument.IsNull(projectCommandProviders);
        _commandMapper = commandMapper;
        // Mapping happens in the constructor, so resolving the instance is what registers the
        // descriptions; an empty provider list maps nothing.
        MapCommandDescriptions(projectCommandProviders);
    }

    private void MapCommandDescriptions(
        IReadOnlyList<IConcurrentProjectDummyCadCommandProvider> projectCommandProviders)
    {
        foreach (var projectCommandProvider in projectCommandProviders)
        {
            var commandDescription = projectCommandProvider.CommandDescription;
            var group = commandDescription.Group;
            var name = commandDescription.Name;
            var description = commandDescription.Description;
            var commandType = commandDescription.ModalCadCommandType;
            _commandMapper.AddDescription(group, name, description, commandType);
        }
    }
}
