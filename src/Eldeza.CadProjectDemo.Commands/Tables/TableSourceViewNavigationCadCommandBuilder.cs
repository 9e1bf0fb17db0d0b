/*
 * Adds table source navigation items to the CAD context menu for top-level objects. The items are
 * produced lazily, and only when TryGetSingleViewRepresentation finds a table source view
 * representation among the selected objects. They carry the ids of OpenTableSourceViewCadCommand
 * and SelectTableSourceViewCadCommand, so choosing an item runs that command.
 */
using System.Collections.Generic;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadViewDocuments;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.Tables
{
	[MenuCommandBuilder]
	internal sealed class TableSourceViewNavigationCadCommandBuilder: CommandBuilderForTopLevelObjectsOnly
	{
		public override string Name => nameof(TableSourceViewNavigationCadCommandBuilder);

		protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(
			SelectedCadObjectsCollection objects)
		{
			// For any other selection this yields no items, so neither navigation command appears.
			if (!ViewRepresentationProvider
				.TryGetSingleViewRepresentation(objects.CadDbObjects, out ITableSourceViewRepresentation? _))
			{
				yield break;
			}

			// Both items are offered together, with open first and select-in-tree second.
			yield return new MenuCommand(
				Eldeza.CadProjectDemo.Commands.Tables.OpenTableSourceViewCadCommand.Id,
				Strings.OpenTableSourceView);
			yield return new MenuCommand(
				Eldeza.CadProjectDemo.Commands.Tables.SelectTableSourceViewCadCommand.Id,
				Strings.SelectTableSourceView);
		}
	}
}
