/*
 * Context-menu builder for the add-graphic-symbol command. It gives the base builder a name, a
 * label and the CAD command text to run. It also decides whether a picked object qualifies: the
 * object qualifies when at least one of its product instance view representations, at any nesting
 * level, is not hidden on the view by a blanket object.
 */
using Eldeza.CadCommands;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Eldeza.CadCommands.Utils;
using Eldeza.ContextMenu;
using Eldeza.CadContextMenu;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.CadProjectDemo.Commands
{
	[MenuCommandBuilder]
	internal sealed class AddGraphicSymbolsCadCommandBuilder : AddGraphicSymbolsBaseCadCommandBuilder
	{
		public override string Name => nameof(AddGraphicSymbolsCadCommandBuilder);

		protected override string Label => Editor.Basic.Events.Resources.Strings.AddGraphicSymbol;

		protected override string CadCommandName => "ELDEZA_ADD_GRAPHIC_SYMBOL";

		public AddGraphicSymbolsCadCommandBuilder(IConcurrentBlanketObjectsChecker blanketObjectsChecker, IConcurrentReadOnlyDwgViewDocumentContainer documentContainer)
			: base(documentContainer)
		{
			Guard.ThrowIf.Argument.IsNull(blanketObjectsChecker, nameof(blanketObjectsChecker));
			Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));

			_blanketObjectsChecker = blanketObjectsChecker;
		}

		/// <summary>
		/// Returns false both when no product instance representations are found and when all of
		/// them are hidden; the first visible one returns true at once.
		/// </summary>
		protected override bool IsAnyValidProductInstanceViewRepresentation(ObjectSelectionItem objectSelectionItem, ViewId viewId)
		{
			if (!SelectionUtils.TryGetAnyLevelViewRepresentations<ProductInstanceViewRepresentation>(objectSelectionItem, out var viewRepresentations))
			{
				return false;
			}

			foreach (var viewRepresentation in viewRepresentations)
			{
				if (!_blanketObjectsChecker.IsInstanceHiddenOnViewByBlanketObject(viewRepresentation.Id.GetProductInstanceId(), viewId))
				{
					return true;
				}
			}

			return false;
		}

		private readonly IConcurrentBlanketObjectsChecker _blanketObjectsChecker;
	}
}
