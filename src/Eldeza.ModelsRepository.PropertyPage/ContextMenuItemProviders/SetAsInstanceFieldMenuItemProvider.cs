/*
 * Marks a property as an instance field for the selected families by sending an unlock command
 * with true. The item is offered only when the property's unlock state may be edited and the
 * property is not already unlocked. Sending is immediate and does not wait for the result.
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

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class SetAsInstanceFieldMenuItemProvider : IContextMenuItemProvider
	{
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;

		public SetAsInstanceFieldMenuItemProvider(IConcurrentRepositoryCommandsClient commandsClient)
		{
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
			_commandsClient = commandsClient;
		}

		public string CommandId => "SetAsInstancePropertyContextMenuCommand";

		public string CommandName => Strings.SetAsInstanceField;

		public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
		{
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof(descriptionData));
			// IsUnlocked is a nullable bool, and GetValueOrDefault maps null to false. So the item
			// is enabled for false and null but not for true, and never when the state cannot be
			// edited.
			return descriptionData.IsUnlockEditable ? !descriptionData.IsUnlocked.GetValueOrDefault() : false;
		}

		public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
		{
			Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof (descriptionData));
			// One command carries all selected family ids; true requests the unlock.
			_commandsClient.SendCommand(new PropertyUnlockChangedCommand(familyIds, descriptionData.PropertyId, true));
			return Task.CompletedTask;
		}
	}
}
