/*
 * Copies a property's value to the system clipboard as text, using a converter chosen by the
 * value's type. CanExecute enables the item only when the value is non-null and a converter exists
 * for its type. ExecuteAsync repeats that check through TryGetPropertyValue and also treats an
 * empty conversion result as failure. On failure it plays the clipboard's fail sound instead of
 * copying. The family ids are not used.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyPage.Resources;
using Eldeza.ValueObjectsToStringConverting.ToStringConverters;
using Prisarix.Common.Guard;
using System;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class CopyPropertyValueMenuItemProvider : IContextMenuItemProvider
	{
		private readonly IConcurrentSystemClipboard _clipboard;
		private readonly IConcurrentToStringConvertersProvider _toStringConvertersProvider;

		public CopyPropertyValueMenuItemProvider(IConcurrentSystemClipboard clipboard, IConcurrentToStringConvertersProvider toStringConvertersProvider)
		{
			Guard.ThrowIf.Argument.IsNull(toStringConvertersProvider, nameof(toStringConvertersProvider));
			Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
			_clipboard = clipboard;
			_toStringConvertersProvider = toStringConvertersProvider;
		}

		public string CommandId => "CopyInstancePropertyValueContextMenuCommand";

		public string CommandName => Strings.CopyPropertyValue;

		public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
		{
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof(descriptionData));
			// The converter itself is not used here; only whether one exists matters.
			return descriptionData.Value != null && _toStringConvertersProvider.TryGetConverter(descriptionData.ValueType, out var converter);
		}

		public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
		{
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof(descriptionData));
			if (TryGetPropertyValue(descriptionData, out var propertyValue))
			{
				_clipboard.SetDataObject(propertyValue, typeof(string));
			}
			else
			{
				// Reached when the value is null, no converter exists, or the converter returns
				// null or empty text.
				_clipboard.PlayFailSound();
			}
			return Task.CompletedTask;
		}

		private bool TryGetPropertyValue(IPropertyDescriptionData descriptionData, out string propertyValue)
		{
			// Starts as empty, so a missing converter leaves an empty result and the method
			// returns false.
			propertyValue = String.Empty;
			if (descriptionData.Value == null)
			{
				return false;
			}
			
			if (_toStringConvertersProvider.TryGetConverter(descriptionData.ValueType, out var converter))
			{
				propertyValue = converter.Convert(descriptionData.Value);
			}

			// For example, a converter that returns "" for a non-null value gives false, and the
			// clipboard is left unchanged.
			return !String.IsNullOrEmpty(propertyValue);
		}
	}
}
