/*
 * Copies the property's display name to the system clipboard as a string. The item is offered for
 * every property and selection, and the family ids are ignored. A new instance is created for each
 * request within the project scope.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyPage.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class CopyPropertyNameMenuItemProvider : IContextMenuItemProvider
	{
		private readonly IConcurrentSystemClipboard _clipboard;

		public CopyPropertyNameMenuItemProvider(IConcurrentSystemClipboard clipboard)
		{
			Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
			_clipboard = clipboard;
		}

		/// <summary>
		/// This id is also the key that the context menu sorter uses to place the item.
		/// </summary>
		public string CommandId => "CopyInstancePropertyNameContextMenuCommand";

		public string CommandName => Strings.CopyPropertyName;

		public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
		{
			// Always true: neither the description nor the family ids are checked.
			return true;
		}

		public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
		{
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof(descriptionData));
			// The display name is copied, not the PropertyId.
			_clipboard.SetDataObject(descriptionData.DisplayName, typeof(string));
			return Task.CompletedTask;
		}
	}
}
