/*
 * Supplies a context-menu command that clears an instance-level property value for a list of
 * families by sending a command through the repository commands client. CanExecute enables it only
 * for properties marked discardable, and ExecuteAsync sends the command, discards what SendCommand
 * returns and completes at once.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyPage.Resources;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ClearInstanceValueMenuItemProvider : IContextMenuItemProvider
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public ClearInstanceValueMenuItemProvider(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);

        _commandsClient = commandsClient;
    }

    public string CommandId =>"ClearInstancePropertyValueContextMenuCommand";

    public string CommandName => Strings.ClearInstanceValue;

    /// <summary>
    /// familyIds is not inspected, so an empty list still enables the item when the property is
    /// discardable; a null descriptionData throws from the guard rather than returning false.
    /// </summary>
    public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
    {
        Guard.ThrowIf.Argument.IsNull(descriptionData);

        return descriptionData is not null && descriptionData.IsDiscardable;
    }

    public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
    {
        Guard.ThrowIf.Argument.IsNull(descriptionData);
        Guard.ThrowIf.Argument.IsNull(familyIds);

        // The command carries the family list and the property id, and is sent with EmptyOutput as
        // its output type.
        _commandsClient.SendCommand<EmptyOutput>(new ClearInstanceValueCommand(familyIds, descriptionData.PropertyId));

        return Task.CompletedTask;
    }
}
