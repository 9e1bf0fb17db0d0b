/*
 * Sets a property back to a type field for the selected families by sending an unlock command with
 * false. The item is offered when the unlock state may be edited and IsUnlocked is not false. When
 * IsUnlocked is null, both this item and the instance field item are offered.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyPage;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyPage.Resources;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using Prisarix.Common.Extensions;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class SetAsTypeFieldMenuItemProvider : IContextMenuItemProvider
	{
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;

		public SetAsTypeFieldMenuItemProvider(IConcurrentRepositoryCommandsClient commandsClient)
		{
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
			_commandsClient = commandsClient;
		}

		public string CommandId => "SetAsComponentPropertyContextMenuCommand";

		public string CommandName => Strings.SetAsTypeField;

		public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
		{
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof(descriptionData));
			// Comparing the nullable bool with false lets true and null pass; only an explicit
			// false disables the item.
			return descriptionData.IsUnlockEditable && descriptionData.IsUnlocked != false;
		}

		public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
		{
			Guard.ThrowIf.Argument.IsNull(familyIds, nameof (familyIds));
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof (descriptionData));
			// The same command as the instance field item, with false requesting the lock.
			_commandsClient.SendCommand(new PropertyUnlockChangedCommand(familyIds, descriptionData.PropertyId, false));
			return Task.CompletedTask;
		}
	}
}
