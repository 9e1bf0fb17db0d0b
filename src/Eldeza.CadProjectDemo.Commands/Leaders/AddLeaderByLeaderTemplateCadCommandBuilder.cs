/*
 * Adds the "ELDEZA_ADD_LEADER_BY_TEMPLATE" context menu entry, under the same name as the command
 * attribute. The entry appears only when the selection holds exactly one object that resolves to a
 * product instance view representation at any level.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadViewDocuments;
using Eldeza.Editor.Basic.Events.Resources;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands.Leaders
{
	[MenuCommandBuilder]
	internal sealed class AddLeaderByLeaderTemplateCadCommandBuilder : ICommandBuilder
	{
		public string Name => nameof(AddLeaderByLeaderTemplateCadCommandBuilder);

		public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(
			ConstantList<ObjectSelectionItem> objectSelectionItems,
			MenuCommandDocumentParameters parameters)
		{
			// Rejects a default, uninitialized ConstantList struct before Support reads its Count.
			Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid,
				nameof(objectSelectionItems));

			if (Support(objectSelectionItems))
			{
				yield return new MenuCommand("ELDEZA_ADD_LEADER_BY_TEMPLATE",
					Strings.AddLeaderByLeaderTemplate);
			}
		}

		private bool Support(ConstantList<ObjectSelectionItem> objectSelectionItems)
		{
			// Multi-selection and empty selection both hide the entry, because the command works
			// on one object.
			if (objectSelectionItems.Count != 1)
			{
				return false;
			}

			return SelectionUtils.TryGetSingleAnyLevelViewRepresentation(objectSelectionItems[0],
				out ProductInstanceViewRepresentation _);
		}
	}
}
